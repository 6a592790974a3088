// Stand-in for the ambiens.demo.astronaut package: the player's gravity force and the alien's hit points.
using UnityEngine;

namespace ambiens.demo.astronaut
{
    public class Player : MonoBehaviour
    {
        public float CurrentGravityForce;
    }

    public class Alien : MonoBehaviour
    {
        public int HP = 3;

        public void AddHP(int amount)
        {
            HP += amount;
        }
    }
}
