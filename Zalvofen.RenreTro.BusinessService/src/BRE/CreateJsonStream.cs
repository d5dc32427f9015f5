using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Text;
using System.Xml;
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
            // The same reply as a stream response, built from members that Mono's WCF has too: the JSON
            // body, written as JSON, with its content type.
            var message = Message.CreateMessage(MessageVersion.None, null, JsonReaderWriterFactory.CreateJsonReader(ms, XmlDictionaryReaderQuotas.Max));
            message.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Json));
            message.Properties.Add(HttpResponseMessageProperty.Name, new HttpResponseMessageProperty { Headers = { ["Content-Type"] = "application/json" } });
            return message;
        }
    }
}
