/*
 * Holds a gun's two counts, which GunList shows on the clip view.
 */
using UnityEngine;

namespace Guns
{
    public class Gun : MonoBehaviour
    {
        public int ammo;

        public int magazine;
    }
}
