/*
 * Holds a named group of SalesOrderDetailsForLineUp items in an observable collection, plus an
 * Order number that callers can set.
 */
using System.Collections.ObjectModel;

namespace Brimera.Objects
{
	public class SalesOrderDetailsForLineUpGroup : BaseObject
	{
		/// <summary>
		/// The collection is created empty with the object and its setter is private, so callers
		/// add or remove items instead of assigning a new collection.
		/// </summary>
		public ObservableCollection<SalesOrderDetailsForLineUp> Items { get; private set; } = new ObservableCollection<SalesOrderDetailsForLineUp>();
		public string GroupName { get; private set; }

		public int Order { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public SalesOrderDetailsForLineUpGroup(string name)
		{
			GroupName = name;
		}
	}
}
