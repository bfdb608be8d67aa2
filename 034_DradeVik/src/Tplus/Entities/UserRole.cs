/*
 * Pairs a numeric mask with a name, both set only by the constructor; ToString returns the name,
 * and MaskString returns the mask in decimal, for example "6".
 */
namespace Tplus.Entities
{
    public class UserRole
    {
        private long mask;
        private string name;

        public UserRole(long mask, string name)
        {
            this.mask = mask;
            this.name = name;
        }

        public long Mask { get { return mask; } }

        public string Name { get { return name; } }

        public string MaskString { get { return mask.ToString(); } }

        public override string ToString()
        {
            return name;
        }
    }
}
