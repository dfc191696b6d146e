/*
 * Holds the low, preferred and high values of one setting as an Entity Framework complex type
 * stored in the owning table; the two subclasses fix the type to int and double.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Quadavex.LiveArc.DataAccess.Entities
{
	[ComplexType]
	public class DataRange<T> 
	{
		public T LowValue { get; set; }
		public T PreferredValue { get; set; }
		public T HighValue { get; set; }
		public bool HasValue
		{
			get { return LowValue != null || PreferredValue != null || HighValue != null; }
		}
	}

	[ComplexType]
	public class DataRangeInt : DataRange<int>
	{
	}

	[ComplexType]
	public class DataRangeDouble : DataRange<double>
	{

	}
}
