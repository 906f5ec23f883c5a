using UnityEngine;

/// <summary>
/// Holds a particle system reference for the vending machine.
/// </summary>
public class VendingParticles : MonoBehaviour
{
    public ParticleSystem particles;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayParticles()
    {
    }
   
}
