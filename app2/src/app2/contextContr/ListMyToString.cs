/*
 * A List<T> whose ToString concatenates each element's ToString with no separator, reusing one
 * StringBuilder per list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace app2.contextContr
{
    public class ListMyToString<T> : List<T>
    {

        StringBuilder sb;
        public ListMyToString(int length)
            : base(length)
        {
        }

        public override string ToString()
        {
            if (sb == null)
            {
                sb = new StringBuilder();
            }
            else
            {
                // Clearing the reused builder keeps earlier results from piling into later ones.
                sb.Remove(0, sb.Length);
            }
            foreach (T c in this)
                sb.Append(c.ToString());
            return sb.ToString();
        }
    }
}
