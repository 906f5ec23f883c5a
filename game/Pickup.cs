using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents a pickup item in the game.
/// </summary>
public class Pickup : MonoBehaviour
{
    /// <summary>
    /// Indicates whether the pickup item is currently active.
    /// </summary>
    public bool active;

    /// <summary>
    /// Represents the lane of the grid the pickup item resides.
    /// </summary>
    public int lane;

    /// <summary>
    /// Represents the particle effect associated with the pickup item.
    /// </summary>
    public MeshRenderer particle;

    /// <summary>
    /// Represents the 3D model of the pickup item.
    /// </summary>
    public GameObject model;

    private bool pickingUp;

    /// <summary>
    /// Initializes the pickup item.
    /// </summary>
    /// <param name="_lane">The lane of the grid the pickup item resides.</param>
    /// <param name="_active">Indicates if the pickup item is active.</param>
    public void Init(int _lane, bool _active)
    {
        lane = _lane;
        active = _active;

        pickingUp = false;

        model.SetActive(true);
        particle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Performs the pickup action.
    /// </summary>
    public void PickUp()
    {
        if (!pickingUp)
        {
            pickingUp = true;
            StartCoroutine(PickupCoroutine());
        }
    }

    private IEnumerator PickupCoroutine()
    {
        float duration = .25f;
        float startTime = Time.unscaledTime;

        model.SetActive(false);
        particle.gameObject.SetActive(true);

        while (Time.unscaledTime - startTime < duration)
        {
            float factor = (Time.unscaledTime - startTime) / duration;
            
            Color color = particle.material.GetColor("_TintColor");
            particle.material.SetColor("_TintColor", new Color(color.r, color.g, color.b, Mathf.Clamp01(1f - factor)));
            particle.transform.localScale = new Vector3(factor, factor, factor) * 6;

            yield return null;
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called when the pickup item collides with another object.
    /// </summary>
    /// <param name="other">The collider of the object colliding with the pickup item.</param>
    void OnTriggerEnter(Collider other)
    {
        if ((int)GameState.Instance.playerMask == ((int)GameState.Instance.playerMask | (1 << other.gameObject.layer)))
        {
            if (!(GameState.Instance.board.onRamp) || lane == GameState.Instance.board.activeLane)
            {
                if (active)
                {
                    if (active)
                    {
                        SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_coinPickup, transform.position, Random.Range(0.6f,0.8f), 1f);
                    }     
                    active = false;
                    PickUp();
                    GameState.Instance.board.pickups += 1;
                    GameState.Instance.coinsCount += 1;
                }
            }
        }
    }

    /// <summary>
    /// Forces the pickup item to be collected.
    /// </summary>
    void OnShowTest()
    {
        if (active)
        {
            SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.sfx_coinPickup, transform.position, Random.Range(0.6f,0.8f), 1f);
            active = false;
            PickUp();
            GameState.Instance.board.pickups += 1;
            GameState.Instance.coinsCount += 1;
        }
    }
}
