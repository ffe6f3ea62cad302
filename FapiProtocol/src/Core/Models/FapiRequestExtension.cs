using System;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using RENBEVIA.Foundation.Logger;

namespace FapiProtocol.Core.Models
{
    public static class FapiRequestExtension
    {
        /// <summary>
        /// Returns the first nonzero error code in enumeration order, treating a null code as 0,
        /// and returns 0 when there is none. Only FapiRequestData entries have their streams
        /// logged.
        /// </summary>
        public static int GetErrorCode(this FapiRequest fapiRequest)
        {
            foreach (var dataSet in fapiRequest.Data)
            {
                foreach (var data in dataSet.Value.Data)
                {
                    if (data.ErrorCode.GetValueOrDefault() == 0) continue;

                    if (data is FapiRequestData requestData)
                    {
                        Log.Error(
                            $"Request {BitConverter.ToString(requestData.RequestStream)} caused {data.ErrorCode} with Answer {BitConverter.ToString(requestData.AnswerStream)}");
                        Log.Error(
                            $"Service: {data.Identity.Service}; Identifier: {data.Identity.Identifier}; Mode:{data.Identity.Mode};");
                    }

                    return data.ErrorCode.GetValueOrDefault();
                }
            }

            return 0;
        }
    }
}
