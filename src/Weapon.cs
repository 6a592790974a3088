/*
 * Fires pooled projectiles from this object's position and facing, no faster than cooldown allows.
 * Start builds a Dispenser whose creation callback links each new projectile back to that
 * dispenser, and Update advances the dispenser every frame.
 */
using Lean.Pool;
using UnityEngine;

public class Weapon : MonoBehaviour {

   
    public GameObject projectilePrefab;


    public float cooldown = 0.1f;
    float lastShootTime;


    public Dispenser dispenser;

    public void Start()
    { 
        dispenser = new Dispenser();
        dispenser.Init(gameObject, projectilePrefab, (projectile) =>
        {
            projectile.GetComponent<Projectile>().Init(dispenser);

        }, 10, 1f);
    }
    private void Update()
    {
        dispenser.PausedUpdate();
    }

    public void Fire()
    {
        // A lastShootTime of 0 means no shot yet, so the first shot is always allowed. After that,
        // shots must be more than cooldown apart: with cooldown 0.1 and the last shot at 3.0, the
        // next one fires only after 3.1.
        if(lastShootTime == 0 || Time.time - lastShootTime > cooldown)
        {
            var projectile = dispenser.GetItem(-1f);
            projectile.SetActive(true);
            projectile.transform.position = transform.position;
            projectile.transform.forward = transform.forward;
            // With the parent cleared, later movement of the weapon no longer carries the
            // projectile.
            projectile.transform.parent = null;
            lastShootTime = Time.time;
        }
    }
}
