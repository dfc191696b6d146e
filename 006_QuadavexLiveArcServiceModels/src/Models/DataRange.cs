/*
 * Groups a low, a preferred and a high value of one type.
 */
namespace Quadavex.LiveArc.ServiceModels.Models
{
	public class DataRange<T>
	{
		public T LowValue { get; set; }
		public T PreferredValue { get; set; }
		public T HighValue { get; set; }
	}
}
