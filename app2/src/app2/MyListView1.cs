/*
 * Shows rows in a details list with three captioned columns and full-row selection, all set up
 * once by the constructor through InitListView.
 */
using System.Windows.Forms;

using storageUtils.Properties;

namespace app2
{
    class MyListView1:ListView
    {
        private ColumnHeader column1;
        private ColumnHeader column2;
        private ColumnHeader column3;
        private ColumnHeader column4;

            public MyListView1()
            {
             
                InitListView();
            }

            /// <summary>
            /// Widths are in pixels. Columns show in the order they are added, so column1 to
            /// column3 appear left to right.
            /// </summary>
            private void InitListView()
            {
                column1 = new ColumnHeader();
                column2 = new ColumnHeader();
                column3 = new ColumnHeader();
                column4 = new ColumnHeader();
                

                column1.Text = LangTags.FlatNumS;
                column1.Width = 60;

                column2.Text = LangTags.Name;
                column2.Width = 400;

                column3.Text = LangTags.State;
                column3.Width = 100;

                View = View.Details;
                FullRowSelect = true;

                Columns.Add(column1);
                Columns.Add(column2);
                Columns.Add(column3);

                
            }

            /// <summary>
            /// c1 becomes the item's own text, and c2 and c3 become its subitems, so the three
            /// values fill the first, second and third column in that order.
            /// </summary>
            private void AddData(string c1, string c2, string c3)
            {
                ListViewItem item = new ListViewItem(new string[] { c1, c2, c3});

                Items.Add(item);
            }


    }
}
