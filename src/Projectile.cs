/*
 * Moves forward at speed units per second and, on any collision, hands itself back to the
 * Dispenser passed to Init and takes one HP from an Alien it hit. Init must run before the first
 * collision; Weapon calls it when the pool creates a projectile.
 */
using ambiens.demo.astronaut;
using Lean.Pool;
using UnityEngine;


public class Projectile : MonoBehaviour
{
   

    public float speed = 10f;
    Dispenser dispenser;

    public void Init(Dispenser d)
    {
        dispenser = d;
    }
    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    private void OnCollisionEnter(Collision collisionInfo)
    {
        dispenser.DisableItem(gameObject);
        Alien alien = collisionInfo.transform.GetComponent<Alien>();
        if (alien != null)
        { 
            alien.AddHP(-1);
        }
    }
}
