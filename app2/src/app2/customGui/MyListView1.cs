/*
 * A details-view ListView with two to five text columns, the number set by the constructor
 * overload. Each constructor builds ColHeader columns and then calls continueSet. continueSet
 * stretches one chosen column to fill the parent's width when the control gets a parent. It
 * forwards item activation and selection changes to ControllContext.InstanceCC and sorts rows when
 * a header is clicked. Rows are added through the AddData overload that matches the column count,
 * and AddDataWithName also puts a name in the row's Tag. Sorting wraps each row in SortWrapper,
 * orders the wrappers with SortComparer, and reloads the items. Each click flips that column's
 * direction.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using app2.contextContr;

namespace app2.customGui
{
    class MyListView1 : System.Windows.Forms.ListView
    {
        /// <summary>
        /// modifiableCol is the zero-based index of the column stretched by ParentChanged_Event. It
        /// must be lower than the number of columns this overload creates.
        /// </summary>
        public MyListView1(String c1, String c2, int modifiableCol, bool setCheckBoxProp)
        {
            this.modifiableCol = modifiableCol;                                      
            this.SuspendLayout();
            column1 = new ColHeader();
            column2 = new ColHeader();
            column1.Text = c1;
            column2.Text = c2;
            this.View = System.Windows.Forms.View.Details;            
            this.FullRowSelect = true;
            this.Columns.Add(column1);
            this.Columns.Add(column2);            
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            continueSet(setCheckBoxProp);
            this.ResumeLayout(false);            
            // Dock is set last, so the control fills its container. In WinForms a Dock setting
            // takes over from the Anchor set above.
            this.Dock = DockStyle.Fill;            
        }

        public MyListView1(String c1, String c2, String c3, int modifiableCol, bool setCheckBoxProp)
        {
            this.modifiableCol = modifiableCol;
            this.SuspendLayout();
            column1 = new ColHeader();
            column2 = new ColHeader();
            column3 = new ColHeader();
            column1.Text = c1;
            column2.Text = c2;
            column3.Text = c3;
            this.View = System.Windows.Forms.View.Details;
            this.FullRowSelect = true;
            this.Columns.Add(column1);
            this.Columns.Add(column2);
            this.Columns.Add(column3);
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            continueSet(setCheckBoxProp);
            this.ResumeLayout(false);
            this.Dock = DockStyle.Fill;
        }

        public MyListView1(String c1, String c2, String c3, String c4, int modifiableCol, bool setCheckBoxProp)
        {                        
            this.modifiableCol = modifiableCol;
            this.SuspendLayout();
            column1 = new ColHeader();
            column2 = new ColHeader();
            column3 = new ColHeader();
            column4 = new ColHeader();
            column1.Text = c1;
            column2.Text = c2;
            column3.Text = c3;
            column4.Text = c4;
            this.View = System.Windows.Forms.View.Details;                        
            this.FullRowSelect = true;
            this.Columns.Add(column1);
            this.Columns.Add(column2);
            this.Columns.Add(column3);
            this.Columns.Add(column4);
            this.Dock = DockStyle.Top;
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // With Standard activation, ItemActivate fires on the platform's normal activation
            // gesture and is routed to filterItem_Clicked.
            this.Activation = ItemActivation.Standard;                                  
            this.ResumeLayout(false);            
            continueSet(setCheckBoxProp);
            this.Dock = DockStyle.Fill;
        }

        public MyListView1(String c1, String c2, String c3, String c4, String c5, int modifiableCol, bool setCheckBoxProp)
        {            
            this.modifiableCol = modifiableCol;
            this.SuspendLayout();
            column1 = new ColHeader();
            column2 = new ColHeader();
            column3 = new ColHeader();
            column4 = new ColHeader();
            column5 = new ColHeader();
            column1.Text = c1;
            column2.Text = c2;
            column3.Text = c3;
            column4.Text = c4;
            column5.Text = c5;
            this.View = System.Windows.Forms.View.Details;
            this.FullRowSelect = true;
            this.Columns.Add(column1);
            this.Columns.Add(column2);
            this.Columns.Add(column3);
            this.Columns.Add(column4);
            this.Columns.Add(column5);
            this.Dock = DockStyle.Top;
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Activation = ItemActivation.Standard;
            this.ResumeLayout(false);
            continueSet(setCheckBoxProp);
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Each constructor calls this once, so each handler is subscribed once per instance.
        /// </summary>
        void continueSet(bool setCheckboxProp) {
            ParentChanged += ParentChanged_Event;
            ItemActivate += contextContr.ControllContext.InstanceCC.filterItem_Clicked;
            // Checkboxes are switched on only when the platform is WinCE. On other platforms the
            // request is ignored and CheckedItemsMy stays empty.
            if (setCheckboxProp && System.Environment.OSVersion.Platform.ToString().StartsWith("WinCE"))
            {
                setCheckBoxProp(true);
            }
                                   
            ColumnClick += new ColumnClickEventHandler(ColumnClick_Event);

            addItemSelectedListener();
        }
               
        /// <summary>
        /// Public and not guarded, so each extra call adds another subscription and the handler
        /// then runs once more per selection change.
        /// </summary>
        public void addItemSelectedListener() {
            SelectedIndexChanged += new EventHandler(contextContr.ControllContext.InstanceCC.SelectedIndexChanged_Event);            
        }

        public void setCheckBoxProp(bool val) {
            this.CheckBoxes = val;
        }
        
        /// <summary>
        /// Returns the new item so callers can set its Tag or other fields.
        /// </summary>
        public ListViewItem AddData(String c1, String c2) {                                    
            ListViewItem lvi = new ListViewItem(new String[] { c1, c2 });
            this.Items.Add(lvi);
            return lvi;
        }

        public void AddDataWithName(String name, String c1, String c2)
        {
            ListViewItem item = AddData(c1, c2);
            item.Tag = name;
        }

        public ListViewItem AddData(String c1, String c2, String c3) {                                    
            ListViewItem lvi = new ListViewItem(new String[] { c1, c2, c3 });
            this.Items.Add(lvi);
            return lvi;
        }

        public void AddDataWithName(String name, String c1, String c2, String c3)
        {
            ListViewItem item = AddData(c1, c2, c3);
            item.Tag = name;
        }

        public ListViewItem AddData(String c1, String c2, String c3, String c4) {            
            ListViewItem lvi = new ListViewItem(new String[] { c1, c2, c3, c4});            
            // Items.Add returns the item it added, so the return value is the same lvi.
            return this.Items.Add(lvi);
        }

        public ListViewItem AddData(String c1, String c2, String c3, String c4, String c5)
        {
            ListViewItem lvi = new ListViewItem(new String[] { c1, c2, c3, c4, c5 });
            return this.Items.Add(lvi);
        }

        /// <summary>
        /// Replaces every row with a single row. BeginUpdate and EndUpdate keep the list from
        /// redrawing between the clear and the add.
        /// </summary>
        public void SetData(String c1, String c2) {                        
            this.BeginUpdate();
            this.Items.Clear();
            ListViewItem lvi = new ListViewItem(new String[] { c1, c2 });
            this.Items.Add(lvi);
            this.EndUpdate();
        }

        /// <summary>
        /// Returns the zero-based indexes of checked rows in display order. The list is empty when
        /// checkboxes are off.
        /// </summary>
        public List<int> CheckedItemsMy {
            get
            {
                List<int> r = new List<int>();
                if (this.CheckBoxes) {
                    for (int i = 0; i < this.Items.Count; i++) {
                        if (this.Items[i].Checked) {
                            r.Add(i);
                        }
                    }
                }
                return r;
            }
        }

        /// <summary>
        /// Each overload sets exactly that many columns, so it must match the column count. A
        /// column this instance never created is null here.
        /// </summary>
        public void setColumnWidth(int w1, int w2) {            
            this.column1.Width = w1;
            this.column2.Width = w2;
        }

        public void setColumnWidth(int w1, int w2, int w3)
        {            
            this.column1.Width = w1;
            this.column2.Width = w2;
            this.column3.Width = w3;
        }

        public void setColumnWidth(int w1, int w2, int w3, int w4)
        {            
            this.column1.Width = w1;
            this.column2.Width = w2;
            this.column3.Width = w3;
            this.column4.Width = w4;
        }

        public void setColumnWidth(int w1, int w2, int w3, int w4, int w5)
        {
            this.column1.Width = w1;
            this.column2.Width = w2;
            this.column3.Width = w3;
            this.column4.Width = w4;
            this.column5.Width = w5;
        }

        public void showError(String err)
        {
            MessageBox.Show(err);
        }
        
        /// <summary>
        /// Runs only when the parent changes, not when the parent resizes. For example, with a
        /// parent 240 wide, columns 60, 100 and 50, and modifiableCol 1, the other columns take
        /// 110, so column 1 becomes 240 - 110 - 4 = 126.
        /// </summary>
        private void ParentChanged_Event(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                Columns[modifiableCol].Width = this.Parent.Width - (sumCols() - Columns[modifiableCol].Width) - 4;
            }
        }

        private int sumCols() {
            int sum = 0;
            foreach (ColumnHeader column in Columns)
            {
                sum += column.Width;
            }
            return sum;
        }        
        #region column sorting
        ///////////////SORTING OF COLUMNS////////////////
        private void ColumnClick_Event(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {            
            // Every column made by the constructors is a ColHeader. A plain ColumnHeader added
            // elsewhere would make h null.
            ColHeader h = Columns[e.Column] as ColHeader;
            // The direction starts false, so the first click on a column sorts it ascending, the
            // second descending, and so on.
            h.ascending = !h.ascending;
            int itemCount = this.Items.Count;
            this.BeginUpdate();
            // The rows are ordered outside the control, then the list is cleared and refilled in
            // the new order inside BeginUpdate and EndUpdate.
            ArrayList sortArray = new ArrayList();

            for (int count = 0; count < itemCount; count++)
            {
                sortArray.Add(new SortWrapper(this.Items[count], e.Column));
            }

            // ArrayList.Sort is not stable, so rows with equal text in this column may change
            // their relative order.
            sortArray.Sort(0, sortArray.Count, new SortWrapper.SortComparer(h.ascending));
            this.Items.Clear();
            for (int count = 0; count < itemCount; count++)
            {
                this.Items.Add(((SortWrapper)sortArray[count]).sortItem);
            }
            this.EndUpdate();
        }

        public class SortWrapper
        {
            internal ListViewItem sortItem;

            internal int sortColumn;

            public SortWrapper(ListViewItem Item, int iColumn)
            {
                sortItem = Item; sortColumn = iColumn;
            }

            public String Text
            {
                get
                {
                    // Every row must have a subitem at the clicked column index. A row added with
                    // fewer values than there are columns makes this indexer throw.
                    return sortItem.SubItems[sortColumn].Text;
                }
            }

            public class SortComparer : IComparer
            {
                bool ascending;
                public SortComparer(bool asc)
                {
                    ascending = asc;
                }
                public int Compare(Object x, Object y)
                {
                    String textX = ((SortWrapper)x).Text;
                    String textY = ((SortWrapper)y).Text;
                    // Compares text, not numbers, so "10" sorts before "9". Multiplying by -1
                    // reverses the order for descending.
                    return textX.CompareTo(textY) * (ascending ? 1 : -1);
                }
            }

        }

        public class ColHeader : ColumnHeader
        {
            /// <summary>
            /// Holds the direction used for this column's last sort. It is toggled on every header
            /// click.
            /// </summary>
            public bool ascending;
            public ColHeader(String text, int width, HorizontalAlignment align, bool asc)
            {
                this.Text = text;
                this.Width = width;
                this.TextAlign = align;
                this.ascending = asc;
            }

            public ColHeader()
            {
            }
        }

        #endregion
        
        /// <summary>
        /// Fields for columns the chosen constructor did not create stay null.
        /// </summary>
        private ColumnHeader column1;
        private ColumnHeader column2;
        private ColumnHeader column3;
        private ColumnHeader column4;
        private ColumnHeader column5;

        private int modifiableCol;
    }
}
