using UnityEngine;

namespace Guns
{
    /// <summary>
    /// The player's guns, one shown at a time, with its counts on the clip view.
    /// </summary>
    public class GunList : MonoBehaviour
    {
        public Gun[] guns;

        [SerializeField]
        private GunClipView gunClip;

        private int current;

        private void Start()
        {
            ShowGun(0);
        }

        public void SwitchWeapon()
        {
            ShowGun((current + 1) % guns.Length);
        }

        private void ShowGun(int index)
        {
            guns[current].gameObject.SetActive(false);
            current = index;
            guns[current].gameObject.SetActive(true);
            gunClip.SetValue(guns[current].ammo, guns[current].magazine);
        }
    }
}
