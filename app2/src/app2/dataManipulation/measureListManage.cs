/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
using System.Windows.Forms;
using app2.contextContr;
using app2.Properties;

namespace app2.dataManipulation
{
    class measureListManage
    {
        public measureListManage()
        {
        }
    }

    }
