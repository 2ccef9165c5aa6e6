/*
 * A gun's catalog entry: id, name, tier and new flag, plus the inherited CollectId, whose negative
 * value marks a gun that is not owned.
 */
namespace Guns
{
    public class GunCollectedData : BaseCollectedData
    {
        public int GunId;

        public string Name;

        public int Tier;

        public bool IsNew;

        public GunCollectedData(int collectId, int gunId, string name, int tier, bool isNew)
        {
            CollectId = collectId;
            GunId = gunId;
            Name = name;
            Tier = tier;
            IsNew = isNew;
        }
    }
}
