/*
 * Builds a multipart/form-data request body in memory from a dictionary of named values and
 * uploads it with an HTTP POST. MultipartFormDataPost makes a fresh boundary, GetMultipartFormData
 * writes one part per dictionary entry and then the closing boundary, and PostForm sends the bytes
 * and returns the response. Values of type FileParameter become file parts carrying raw bytes; any
 * other value is written as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
namespace CyberLock
{
    internal sealed class FormUpload
    {
        /// <summary>
        /// Wraps raw bytes for a file part; FileName and ContentType may stay null and then default
        /// to the parameter key and application/octet-stream. File must not be null, because its
        /// Length is read when the part is written.
        /// </summary>
        internal class FileParameter
        {
            internal byte[] File { get; set; }
            internal string FileName { get; set; }
            internal string ContentType { get; set; }

            internal FileParameter(byte[] file) : this(file, null)
            {
            }

            internal FileParameter(byte[] file, string filename) : this(file, filename, null)
            {
            }

            internal FileParameter(byte[] file, string filename, string contenttype)
            {
                File = file;
                FileName = filename;
                ContentType = contenttype;
            }
        }

        private static readonly Encoding encoding = Encoding.UTF8;

        /// <summary>
        /// The caller receives the open response and is responsible for disposing it.
        /// </summary>
        internal static HttpWebResponse MultipartFormDataPost(string postUrl, string userAgent, Dictionary<string, object> postParameters)
        {
            // The {0:N} format writes the Guid as 32 hex digits without hyphens, so each call gets
            // a new boundary that is very unlikely to occur inside the uploaded data.
            string formDataBoundary = String.Format("----------{0:N}", Guid.NewGuid());
            string contentType = "multipart/form-data; boundary=" + formDataBoundary;

            byte[] formData = GetMultipartFormData(postParameters, formDataBoundary);

            return PostForm(postUrl, userAgent, contentType, formData);
        }

        private static HttpWebResponse PostForm(string postUrl, string userAgent, string contentType, byte[] formData)
        {
            // WebRequest.Create returns an HttpWebRequest only for http and https URLs; for any
            // other scheme the cast yields null and the method throws.
            HttpWebRequest request = WebRequest.Create(postUrl) as HttpWebRequest;

            if (request == null)
            {
                throw new NullReferenceException("request is not a http request");
            }

            // Set up the request properties.
            request.Method = "POST";
            request.ContentType = contentType;
            request.UserAgent = userAgent;
            request.CookieContainer = new CookieContainer();
            // ContentLength has to be set before GetRequestStream, and it equals the exact number
            // of bytes written below.
            request.ContentLength = formData.Length;

            // Send the form data to the request.
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(formData, 0, formData.Length);
            }

            // GetResponse throws WebException for error status codes, so a rejected upload
            // surfaces as an exception rather than as a returned response.
            return request.GetResponse() as HttpWebResponse;
        }

        private static byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
        {
            byte[] formData;

            string footer;

            using (Stream formDataStream = new MemoryStream())
            {
                bool needsCLRF = false;

                foreach (var param in postParameters)
                {
                    // Add a CRLF to allow multiple parameters to be added.
                    // Skip it on the first parameter, add it to subsequent parameters.
                    if (needsCLRF)
                    {
                        formDataStream.Write(encoding.GetBytes(Environment.NewLine), 0, encoding.GetByteCount(Environment.NewLine));
                    }

                    needsCLRF = true;

                    // Example: key "upload" holding a FileParameter with no name or type gives
                    // filename="upload" and Content-Type application/octet-stream.
                    if (param.Value is FileParameter)
                    {
                        FileParameter fileToUpload = (FileParameter)param.Value;

                        // Add just the first part of this param, since we will write the file data directly to the Stream
                        string header = string.Format("--{0}" + Environment.NewLine + "Content-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"" + Environment.NewLine + "Content-Type: {3}" + Environment.NewLine + Environment.NewLine,
                            boundary,
                            param.Key,
                            fileToUpload.FileName ?? param.Key,
                            fileToUpload.ContentType ?? "application/octet-stream");

                        formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));

                        // Write the file data directly to the Stream, rather than serializing it to a string.
                        formDataStream.Write(fileToUpload.File, 0, fileToUpload.File.Length);
                    }
                    else
                    {
                        // Non-file values go through string.Format, so each is written as its
                        // ToString text, and a null value becomes an empty part body.
                        string postData = string.Format("--{0}" + Environment.NewLine + "Content-Disposition: form-data; name=\"{1}\"" + Environment.NewLine + Environment.NewLine + "{2}",
                            boundary,
                            param.Key,
                            param.Value);

                        formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));
                    }
                }

                // Add the end of the request.  Start with a newline
                footer = Convert.ToString(Environment.NewLine + "--") + boundary + "--" + Environment.NewLine;
                // With boundary B the body ends with a newline, --B-- and a newline; an empty
                // dictionary produces a body made of this footer alone.
                formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));

                // Dump the Stream into a byte[]
                formDataStream.Position = 0;
                // Length - 1 + 1 equals Length, so the array holds the whole stream, which is read
                // back from position 0.
                formData = new byte[formDataStream.Length - 1 + 1];
                formDataStream.Read(formData, 0, formData.Length);
            }

            return formData;
        }
    }
}
