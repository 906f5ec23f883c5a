using UnityEngine;

/// <summary>
/// An on/off switch drawn by two children: ImageOn (with TextOn) and ImageOff (with TextOff).
/// </summary>
public class UIToggle : MonoBehaviour
{
    public void SetOn(bool _on)
    {
        transform.Find("ImageOn").gameObject.SetActive(_on);
        transform.Find("ImageOff").gameObject.SetActive(!_on);
    }
}
