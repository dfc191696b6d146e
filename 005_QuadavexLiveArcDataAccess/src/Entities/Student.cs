using System.ComponentModel.DataAnnotations;

namespace Quadavex.LiveArc.DataAccess.Entities
{
	/// <summary>
	/// Student database model
	/// </summary>
	public class Student
	{
		/// <summary>
		/// Gets or sets the Students ID which is the primary key in our case.
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the First name.
		/// First name is not required since regisration page doesnt have this field.
		/// </summary>
		public string FirstName { get; set; }

		/// <summary>
		/// Gets or sets the Last name.
		/// LastName is not required since regisration page doesnt have this field.
		/// </summary>
		public string LastName { get; set; }
	}
}
