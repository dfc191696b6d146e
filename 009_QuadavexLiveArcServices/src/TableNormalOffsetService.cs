/*
 * Serves the table normal offset vector, persisted as TableNormalOffset.txt in the Config data
 * folder through ServicesIO. Get returns the stored value, seeding the file with a built-in vector
 * when the file does not exist yet. Post overwrites the file with the request's value. Failures
 * come back as Success = false with a message instead of an exception.
 */
using log4net;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceInterface;
using System;

namespace Quadavex.LiveArc.Services
{
    internal class TableNormalOffsetService : Service
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TableNormalOffsetService));

        public TableNormalOffsetResponse Get(GetTableNormalOffset request)
        {
            TableNormalOffsetResponse response = new TableNormalOffsetResponse();

            try
            {
                // These three components become the file's contents only on a Get when no file
                // exists. After that, a saved value replaces them, and deleting the file brings
                // them back.
                TableNormalOffset defaultOffset = new TableNormalOffset()
                {
                    TableNormalOffsetVector = new Vector3C(-0.001098889f, 0.005082637f, 0.002471745f)
                };
                response.TableNormalOffset = ServicesIO.Read<TableNormalOffset>("TableNormalOffset.txt", "Config", defaultOffset);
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


        public SaveTableNormalOffsetResponse Post(SaveTableNormalOffset request)
        {
            SaveTableNormalOffsetResponse response = new SaveTableNormalOffsetResponse();

            try
            {
                ServicesIO.Write<TableNormalOffset>("TableNormalOffset.txt", "Config", request.TableNormalOffset);
                    response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                // The client message names the failed save and appends the outer exception's
                // message; the log gets the innermost one.
                response.ResponseStatus.Message = "An excepetion occured while trying to save table normal offset data.  \nException Details: " + ex.Message;
                log.Error("An excepetion occured while trying to table normal offset data.: " + ex.GetBaseException().Message);
            }

            return response;
        }

    }
}
