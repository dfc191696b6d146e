/*
 * Brings an existing local database forward by writing fixed data with raw SQL. Seed finds the
 * data folder from app settings and opens a LiveArcContext on it. It then sets
 * FailWhenArcNotDetected on every row of WPSEntities. After that it looks up a fixed list of WPS
 * records by exact name through a Repository and overwrites parameter ranges on their layers.
 * Lookups go through the repository and writes go through the context's raw commands, with layer
 * ids as the only link between the two; any exception ends the run and is logged, not rethrown.
 */
using log4net;
using Quadavex.LiveArc.DataAccess.Repositories;
using System;
using System.Configuration;
using System.IO;
using System.Linq;

namespace Quadavex.LiveArc.DataAccess
{
	/// <summary>
	/// The class holds no state besides the logger, so Seed needs no setup before it is called.
	/// Every statement writes a fixed value, so running it a second time leaves the same data as
	/// running it once.
	/// </summary>
	public static class SeedFromVersion2To3
	{
		/// <summary>
		/// The steps run in a fixed order and nothing is returned. Each UPDATE is a separate
		/// command, so if one throws, the ones before it stay applied and the rest are skipped. A
		/// caller can learn whether the run failed only from the log.
		/// </summary>
		public static void Seed()
		{
			try
			{
				// A missing key gives null here. Path.Combine then throws ArgumentNullException,
				// which the catch below turns into log entries.
				var dataFolderName = ConfigurationManager.AppSettings["AppDataFolderName"];
				// The folder sits under the current user's local application data directory, so
				// each user account resolves its own path.
				var appDataFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), dataFolderName);

				// The context is built from this folder path and is used only to run the raw SQL
				// commands. The repository below is created separately.
				var context = new LiveArcContext(appDataFolderPath);

				// There is no WHERE clause, so every WPS row gets the flag, including rows that
				// the name-based blocks below never match. The value is written as the string
				// 'True'.
				context.Database.ExecuteSqlCommand("UPDATE WPSEntities SET FailWhenArcNotDetected='True'");

				// The repository supplies the lookups. Its results are read only for their layer
				// collection and layer Ids and are never saved back, so changes reach the database
				// only through the commands on context.
				var repository = new Repository<Entities.Mig.WpsEntity>(true);

				// Every block uses the same match rule: an exact WpsName, a ParentId of 0, and an
				// AuthorizedBy that is null or empty. Records that have a parent or carry an
				// authorization are left alone. If several rows match, only the first one returned
				// is changed, and if nothing matches, the block is skipped silently.
				var item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8T-2F(D)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					// Only the first layer in the collection is updated, and any further layers
					// keep their values. A WPS with no layers is skipped.
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						// Each column gets its own statement, and {0} is passed as a command
						// parameter holding layer.Id, so each WHERE targets one layer row. In this
						// block the high amps value is 1.5 times the low one: 112 × 1.5 = 168.
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='112' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='168' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='16.7' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='20.4' WHERE Id={0}", layer.Id);
					}
				}

				// The (P) record of this size gets the same amps and volts as the (D) block above,
				// plus a travel angle range whose preferred value of 15 sits midway between 5 and
				// 25.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8T-2F(P)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='112' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='168' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='16.7' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='20.4' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelAngle_LowValue='5' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelAngle_PreferredValue='15' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelAngle_HighValue='25' WHERE Id={0}", layer.Id);
					}
				}

				// Lap names follow the same pattern as the tee blocks. The (D) record gets amps
				// and volts only, and the (P) record below also gets the travel angle range.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8Lap-2F(D)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='112' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='168' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='16.7' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='20.4' WHERE Id={0}", layer.Id);
					}
				}

				item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8Lap-2F(P)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='112' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='168' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='16.7' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='20.4' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelAngle_LowValue='5' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelAngle_PreferredValue='15' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelAngle_HighValue='25' WHERE Id={0}", layer.Id);
					}
				}

				// This block also sets WorkAngle to a range centred on zero, from -15 to 15. The
				// amps values again keep high at 1.5 times low: 100 × 1.5 = 150.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8Butt-1G(P)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='100' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='150' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='15.3' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='18.7' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WorkAngle_LowValue='-15' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET WorkAngle_HighValue='15' WHERE Id={0}", layer.Id);
					}
				}

				// The 3/16 tee records get a wider amps range, 120 to 180, with the same volts
				// range as the 1/8 tee blocks.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "3/16T-2F(D)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='120' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='180' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='16.7' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='20.4' WHERE Id={0}", layer.Id);
					}
				}

				item = repository.Query().FirstOrDefault(x => x.WpsName == "3/16T-2F(P)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='120' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='180' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='16.7' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='20.4' WHERE Id={0}", layer.Id);
					}
				}

				// This name and the one searched next end in GMAW-1, without the S used elsewhere.
				// The lookup compares the whole string, so the stored name must be exactly this
				// for the update to run.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "3/16Lap-2F(P)-GMAW-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='144' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='216' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='23' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='28.1' WHERE Id={0}", layer.Id);
					}
				}

				// This record uses the same volts range as the block above but a higher amps
				// range: 196 to 294 against 144 to 216.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "3/16T-2F(P)-GMAW-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='196' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='294' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='23' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='28.1' WHERE Id={0}", layer.Id);
					}
				}

				// The FCAWG records use their own volts range, 23.4 to 28.6, which this block and
				// the next share.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "3/16T-2F(D)-FCAWG-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='220' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='330' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='23.4' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='28.6' WHERE Id={0}", layer.Id);
					}
				}

				item = repository.Query().FirstOrDefault(x => x.WpsName == "3/16Lap-2F(D)-FCAWG-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='224' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='336' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='23.4' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='28.6' WHERE Id={0}", layer.Id);
					}
				}

				// Unlike the single-layer blocks, this loop writes the same values to every layer
				// of the record. A record with three layers gets 21 statements, seven per layer,
				// and a record with no layers gets none.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8T-2F(P)-GMAWS-3" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					foreach (var layer in item.WpsLayers)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='112' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='168' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='16.7' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='20.4' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelAngle_LowValue='5' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelAngle_PreferredValue='15' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET TravelAngle_HighValue='25' WHERE Id={0}", layer.Id);
					}
				}

				// All layers are updated again, but with amps and volts only, matching the
				// single-layer (D) blocks.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8T-2F(D)-GMAWS-3" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					foreach (var layer in item.WpsLayers)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='112' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='168' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='16.7' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='20.4' WHERE Id={0}", layer.Id);
					}
				}

				// From here on, each block also writes Amps_PreferredValue at the midpoint of its
				// range: (85 + 127) / 2 = 106. The other preferred columns are left as they were.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8T-3F(Dwn)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='85' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_PreferredValue='106' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='127' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='15' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='18.4' WHERE Id={0}", layer.Id);
					}
				}

				// The preferred value is again the midpoint: (92 + 138) / 2 = 115.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8T-4F(P)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='92' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_PreferredValue='115' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='138' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='15.3' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='18.7' WHERE Id={0}", layer.Id);
					}
				}

				// The preferred value is the midpoint (80 + 120) / 2 = 100, and the volts range
				// runs from 14.4 to 17.6.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8Butt-2G(P)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='80' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_PreferredValue='100' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='120' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='14.4' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='17.6' WHERE Id={0}", layer.Id);
					}
				}

				// The preferred value is the midpoint (76 + 114) / 2 = 95. This block and the next
				// share the volts range 14.9 to 18.2.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8Butt-3G(Dwn)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='76' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_PreferredValue='95' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='114' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='14.9' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='18.2' WHERE Id={0}", layer.Id);
					}
				}

				// This is the last lookup, with midpoint (72 + 108) / 2 = 90. A record not named
				// in this method is changed only by the WPSEntities update at the start.
				item = repository.Query().FirstOrDefault(x => x.WpsName == "1/8Butt-4G(P)-GMAWS-1" && x.ParentId == 0 && string.IsNullOrEmpty(x.AuthorizedBy));
				if (item != null)
				{
					var layer = item.WpsLayers.FirstOrDefault();
					if (layer != null)
					{
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_LowValue='72' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_PreferredValue='90' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Amps_HighValue='108' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_LowValue='14.9' WHERE Id={0}", layer.Id);
						context.Database.ExecuteSqlCommand("UPDATE WpsLayerEntities SET Volts_HighValue='18.2' WHERE Id={0}", layer.Id);
					}
				}
			}
			catch (Exception ex)
			{
				// The two marker lines bracket the inner exception and the message so the entries
				// can be found together in the log. The exception is swallowed, so the caller
				// carries on as if Seed had finished.
				log.Error("VALIDATION ERROR");
				// InnerException is null when the failure has no wrapped cause. The message logged
				// on the next line still records what went wrong in that case.
				log.Error(ex.InnerException);
				log.Error(ex.Message);
				log.Error("VALIDATION ERROR");
			}
		}

		/// <summary>
		/// The field is declared after Seed, but as a static field it is initialized before Seed
		/// can use it. Passing typeof(SeedFromVersion2To3) names the logger after this class.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof(SeedFromVersion2To3));
	}
}
