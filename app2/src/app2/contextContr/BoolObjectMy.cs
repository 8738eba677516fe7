/*
 * Wraps a bool in a mutable object so that every holder of one instance sees each setBool change.
 */
namespace app2.contextContr
{
    public class BoolObjectMy
    {
        bool b;
        public BoolObjectMy(bool b)
        {
            this.b = b;
        }
        public void setBool(bool b)
        {
            this.b = b;
        }
        public bool getBool()
        {
            return b;
        }
    }
}
