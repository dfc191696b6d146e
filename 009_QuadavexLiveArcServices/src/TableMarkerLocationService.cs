/*
 * Loads and saves the table marker location as TableMarkerLocation.txt in the Config data folder
 * via ServicesIO. Get falls back to a default-constructed TableMarkerLocation, which is written to
 * disk only when the file is missing. Post replaces the file with the request's value, and both
 * methods report errors as Success = false with a message.
 */
using log4net;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceInterface;
using System;

namespace Quadavex.LiveArc.Services
{
    internal class TableMarkerLocationService : Service
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TableMarkerLocationService));

        public TableMarkerLocationResponse Get(GetTableMarkerLocation request)
        {
            TableMarkerLocationResponse response = new TableMarkerLocationResponse();

            try
            {
                // Used only on first access; once the file exists, its contents take the place of
                // this default.
                TableMarkerLocation defaultTable = new TableMarkerLocation();
                response.TableMarkerLocation = ServicesIO.Read<TableMarkerLocation>("TableMarkerLocation.txt", "Config", defaultTable);
                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
                log.Error("Get: " + ex.GetBaseException().Message);
            }

            return response;
        }


        public SaveTableMarkerLocationResponse Post(SaveTableMarkerLocation request)
        {
            SaveTableMarkerLocationResponse response = new SaveTableMarkerLocationResponse();

            try
            {
                ServicesIO.Write<TableMarkerLocation>("TableMarkerLocation.txt", "Config",  request.TableMarkerLocation);
                    response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                // Wraps the caught message in a save-specific sentence for the client, while the
                // log records the innermost exception instead.
                response.ResponseStatus.Message = "An excepetion occured while trying to save table marker location data.  \nException Details: " + ex.Message;
                log.Error("An excepetion occured while trying to table marker location data.: " + ex.GetBaseException().Message);
            }

            return response;
        }

    }
}
