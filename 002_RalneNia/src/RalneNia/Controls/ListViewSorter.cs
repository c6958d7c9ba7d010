/*
 * Sorts a ListView by whichever column header was clicked, acting as both the control's item
 * sorter and its column-click handler. The constructor hooks itself into the control. Each header
 * click updates ColumnIndex and the control's Sorting, then asks the control to re-sort, which
 * calls Compare for pairs of items. Compare takes an ascending result from CompareAscending and
 * flips its sign when the order is descending.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace RalneNia.Controls
{
    public class ListViewSorter : IComparer
    {
        public int ColumnIndex { get; set; }

        private ListView Control;

        public ListViewSorter(ListView control)
        {
            Control = control;

            Control.ListViewItemSorter = this;

            Control.ColumnClick += Control_ColumnClick;
        }

        /// <summary>
        /// Clicking the current column again toggles between ascending and descending, while
        /// clicking any other column starts at ascending. A Sorting of None also lands on
        /// ascending.
        /// </summary>
        private void Control_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (ColumnIndex == e.Column)
            {
                if (Control.Sorting == SortOrder.Ascending)
                {
                    Control.Sorting = SortOrder.Descending;
                }
                else
                {
                    Control.Sorting = SortOrder.Ascending;
                }
            }
            else
            {
                Control.Sorting = SortOrder.Ascending;
            }

            ColumnIndex = e.Column;

            Control.Sort();
        }

        protected virtual int CompareItemTags(object tag1, object tag2)
        {
            return 0;
        }

        protected virtual int CompareAscending(ListViewItem item1, ListViewItem item2)
        {
            // If the item's tag can't be used for sorting, just look at the item's subitem.
            int comparison = CompareItemTags(item1.Tag, item2.Tag);

            if (comparison != 0)
            {
                return comparison;
            }

            string item1text = null;
            if (ColumnIndex < item1.SubItems.Count)
            {
                item1text = item1.SubItems[ColumnIndex].Text;
            }

            string item2text = null;
            if (ColumnIndex < item2.SubItems.Count)
            {
                item2text = item2.SubItems[ColumnIndex].Text;
            }

            // Numeric text is compared by value, so "9" sorts before "10", which a plain string
            // comparison would reverse. If either side fails to parse, both are compared as text.
            double item1num, item2num;
            if (double.TryParse(item1text, out item1num) && double.TryParse(item2text, out item2num))
            {
                // Avoid floating point comparison warning; floats are supported, with some caveats.
                if (Math.Abs(item1num - item2num) < 0.0000000001)
                {
                    // Values closer than 1e-10 count as equal.
                    comparison = 0;
                }
                else
                {
                    comparison = (item1num < item2num) ? -1 : 1;
                }
            }
            else
            {
                // A column missing from an item leaves its text null, and String.Compare orders
                // null before any string.
                comparison = String.Compare(item1text, item2text);
            }

            return comparison;
        }

        public int Compare(object obj1, object obj2)
        {
            ListViewItem item1 = obj1 as ListViewItem;
            ListViewItem item2 = obj2 as ListViewItem;

            if (obj1 == null || obj2 == null)
            {
                return 0;
            }

            int comparison = CompareAscending(item1, item2);

            if (Control.Sorting == SortOrder.Descending)
            {
                comparison = -comparison;
            }

            return comparison;
        }
    }
}
