/*
 * Menu item that carries one extra object in its TagMy property.
 */
using System.Windows.Forms;
namespace app2 {
	public class MenuItemMy : MenuItem {
		private object tag;
		
		public MenuItemMy(){ }		
		public object TagMy{
			get{return this.tag;}
			set{this.tag= value;}
		}
	}
}
