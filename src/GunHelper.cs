using System;
using UnityEngine;

namespace Guns
{
    /// <summary>
    /// The player's guns, the gun equipped in each slot, and how a gun bag shows them.
    /// </summary>
    public static class GunHelper
    {
        public static readonly GunCollectedData[] AllGuns =
        {
            new GunCollectedData(0, 1, "Pistol", 1, false),
            new GunCollectedData(1, 2, "Rifle", 1, false),
            new GunCollectedData(2, 3, "Shotgun", 2, true),
            new GunCollectedData(-1, 4, "Sniper", 2, false),
            new GunCollectedData(-1, 5, "Minigun", 2, true)
        };

        private static readonly Color[] tierColors = { Color.white, Color.green };

        public static Color GetGunNameColor(int tier)
        {
            return tier >= 1 && tier <= tierColors.Length ? tierColors[tier - 1] : Color.white;
        }

        public static GunCollectedData GetGun(int gunId)
        {
            return Array.Find(AllGuns, gun => gun.GunId == gunId);
        }

        /// <summary>
        /// Each slot starts with the gun whose id is the slot's number.
        /// </summary>
        public static int GetEquippedGunId(ItemSlot slot)
        {
            return PlayerPrefs.GetInt("equipped_" + slot, (int)slot);
        }

        public static void SetEquippedGunId(ItemSlot slot, int gunId)
        {
            PlayerPrefs.SetInt("equipped_" + slot, gunId);
        }

        /// <summary>
        /// Fills the rows with all guns in order, cell index = place in AllGuns.
        /// </summary>
        public static void ShowGunBag(GunBagItemRowView[] rows)
        {
            var equippedIds = new[] { GetEquippedGunId(ItemSlot.Primary), GetEquippedGunId(ItemSlot.Secondary) };
            for (var r = 0; r < rows.Length; r++)
            {
                var rowData = new BaseCollectedData[rows[r].itemViews.Length];
                for (var i = 0; i < rowData.Length; i++)
                {
                    var index = r * rowData.Length + i;
                    if (index < AllGuns.Length) rowData[i] = AllGuns[index];
                    rows[r].itemViews[i].SetIndex(index);
                }
                rows[r].SetRowData(rowData);
                rows[r].DisplayEquipped(equippedIds);
            }
        }
    }
}
