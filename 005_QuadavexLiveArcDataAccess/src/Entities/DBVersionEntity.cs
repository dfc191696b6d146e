/*
 * Maps a table holding one database version number per integer key.
 */
using System.ComponentModel.DataAnnotations;

namespace Quadavex.LiveArc.DataAccess.Entities
{
	public class DBVersionEntity
	{
		[Key]
		public int Id { get; set; }

		public int DatabaseVersionNumber { get; set; }
	}
}
