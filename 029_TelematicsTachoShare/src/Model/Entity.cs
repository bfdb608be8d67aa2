/*
 * Base type giving Driver and Vehicle an integer id.
 */
namespace Telematics.TachoShare.Model
{
    public abstract class Entity
    {
        public int id
        {
            get;
            set;
        }
    }
}
