using System;
using System.IO;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Text;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.Common.Database;
using Newtonsoft.Json;

namespace Zalvofen.RenreTro.BusinessService.BRE
{
    public class CreateJsonStream
    {
        //This method return json Stream object
        /// <summary>
        /// Convert to generate Json web stream response.
        /// </summary>
        /// <param name="obj">The object to convert to json.</param>
        /// <returns></returns>
        public static Message GetJsonStream(object obj)
        {
            var jsonSettings = new JsonSerializerSettings();

            var jsonString = JsonConvert.SerializeObject(obj, jsonSettings);
            // The whole JSON text is encoded as UTF-8 bytes up front, so the response body is a
            // fixed in-memory copy of the serialized object.
            var ms = new MemoryStream(new UTF8Encoding().GetBytes(jsonString));
            // Rewinding keeps the response reader starting from the first byte.
            ms.Position = 0;
            // This needs an active WCF web operation context; outside a web request, Current is
            // null.
            return WebOperationContext.Current.CreateStreamResponse(ms, "application/json");
        }
    }
}
