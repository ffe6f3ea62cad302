/*
 * Turns a numeric FAPI error code into text of the form "code: name", falling back to "code:
 * UndefinedError" when no enum member matches.
 */
using System;
using FapiProtocol.Core.Contracts;
using FapiProtocol.Core.Models;

namespace FapiProtocol.Core.Internals
{
    internal class FapiErrorCodeParser : IFapiErrorCodeParser
    {
        public string ToErrorCodeDescription(int errorCode)
        {
            try
            {
                // The cast keeps only the low byte; in an unchecked context 300 becomes 44, and
                // the text still shows 300 with the name defined for 44.
                if (Enum.IsDefined(typeof(FapiErrorCode), (byte)errorCode))
                {
                    return $"{errorCode}: {(FapiErrorCode)(byte)errorCode}";
                }

                return $"{errorCode}: UndefinedError";
            }
            catch (Exception)
            {
                return $"{errorCode}: UndefinedError";
            }
        }
    }
}
