/*
 * Extends BindingList with multi-column sorting driven by bound controls. Each ApplySort call
 * moves the chosen property to the front of a priority list, so the newest column decides the
 * order and earlier columns break ties. The underlying list is sorted in place by a comparer that
 * walks that priority list, and a Reset notification then tells controls to redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELLABEX.Nabivalka.PU6.Utils
{
    public class SortableBindingList<T> : BindingList<T> where T : class
    {
        private bool _isSorted;
        private ListSortDirection _sortDirection;
        private PropertyDescriptor _sortProperty;
        /// <summary>
        /// Written during every comparison; it holds the direction of the last key OnComparison
        /// examined, and Compare uses it to flip the sign.
        /// </summary>
        private ListSortDirection _lastSortDirectionComparison;
        /// <summary>
        /// Sort keys in priority order, newest first, with each property at most once.
        /// </summary>
        private List<KeyValuePair<PropertyDescriptor, ListSortDirection>> _priorityOrderSort = new List<KeyValuePair<PropertyDescriptor, ListSortDirection>>() ; 
        
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return _isSorted; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        protected override void RemoveSortCore()
        {
            // With the priorities cleared, the next sort starts from a single key again.
            _priorityOrderSort.Clear();
            _sortDirection = ListSortDirection.Ascending; 
            _sortProperty = null;
        }
        
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            _sortProperty = prop;
            _sortDirection = direction;

            KeyValuePair<PropertyDescriptor, ListSortDirection> orderSort = new KeyValuePair<PropertyDescriptor, ListSortDirection>(prop, direction);


            // Dropping any older entry for the same property keeps that property once, with its
            // latest direction; sorting by Name and then by Age makes Age the primary key and Name
            // the tiebreaker.
            _priorityOrderSort.RemoveAll(x => x.Key.Equals(orderSort.Key));
            _priorityOrderSort.Insert(0, orderSort);

            // Sorting happens only when the inner storage is a List<T>; otherwise nothing is
            // reordered and no notification is raised.
            if (!(Items is List<T>)) return;

            (Items as List<T>).Sort(Compare);

            _isSorted = true;

            //fire the ListChanged event with the ListChangedType.Reset to notify controls to refresh their data
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        private int Compare(T lhs, T rhs)
        {
            // The result is inverted according to the direction of the key that decided it. With
            // priorities [(Age, Descending), (Name, Ascending)] and ages 30 and 40, Age gives -1
            // and Descending flips it to 1, so 40 sorts first.
            int result = OnComparison(lhs, rhs);

            // invert if descending
            if (_lastSortDirectionComparison == ListSortDirection.Descending)
                result = -result;
            return result;
        }

        private int OnComparison(T lhs, T rhs)
        {
            int compareResult = 0;
            foreach (var orderSort in _priorityOrderSort)
            {
                _lastSortDirectionComparison = orderSort.Value;

                // A null item counts as having null values for every key; null values order before
                // non-null ones before any descending flip.
                object lhsValue = lhs == null ? null : orderSort.Key.GetValue(lhs);
                object rhsValue = rhs == null ? null : orderSort.Key.GetValue(rhs);

                // nulls are equal
                if (lhsValue == null)
                {
                    if (rhsValue == null)
                        continue;
                    // nulls are less than non-nulls
                    return -1;
                }
                // non-nulls are more than nulls
                if (rhsValue == null)
                    return 1;
                // perform actual comparison
                if (lhsValue is IComparable)
                {
                    compareResult = ((IComparable) lhsValue).CompareTo(rhsValue);
                    if (compareResult == 0) continue;
                    return compareResult;
                }
                // not comparable, compare ToString
                if (lhsValue.Equals(rhsValue)) continue;
                // Values that are not IComparable fall back to comparing their ToString text,
                // unless Equals already reports a tie.
                compareResult = lhsValue.ToString().CompareTo(rhsValue.ToString());
                if (compareResult != 0) return compareResult;

            }
            // Reaching here means every key tied, so the result is 0.
            return compareResult;
        }

    }
}
