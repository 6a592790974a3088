/*
 * Moves any collider that enters this trigger to OtherSide's position. For a Player,
 * CurrentGravityForce is set to 0 first.
 */
using ambiens.demo.astronaut;
using TMPro;
using UnityEngine;

public class Teleport : MonoBehaviour {

public Transform OtherSide;

public void OnTriggerEnter(Collider other)
    {
        Player player = other.gameObject.GetComponent<Player>();

        if(player != null)
        {
            player.CurrentGravityForce = 0f;
        }


        other.transform.position = OtherSide.position;
    }

}
