/*
 * Exposes one static AppResources instance through an instance property, so every WPlocation
 * returns the same object.
 */
using IxtaDex.Resources;

namespace IxtaDex.Models
{
    public class WPlocation
    {
        static AppResources locationResource = new AppResources();
        public AppResources AppResources { get { return locationResource; } }
        public WPlocation()
        {
        }
    }
}
