/*
 * Sends authenticated POST requests to a server folder URL, one uploading a local file and one
 * creating a folder, and returns the outcome as a boolean. Each call builds its own client with
 * basic credentials, and any exception becomes false.
 */
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Net;

namespace Utils
{
    public class AemAPI
    {
        public static bool UploadFileOnAEM(string aemURL, string userName, string password, string cmsFolderPath, string localFilePath)
        {
            try
            {

                // ServicePointManager is static, so this TLS 1.2 setting applies to every later
                // connection in the process.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                // Takes the text after the last backslash, e.g. "C:\out\pkg.zip" gives "pkg.zip";
                // with no backslash LastIndexOf returns -1, so the whole path is kept.
                string zipFileName = localFilePath.Substring(localFilePath.LastIndexOf('\\') + 1);


                // No separator is added, so aemURL or cmsFolderPath must supply the slash between
                // them.
                var client = new RestClient(aemURL + cmsFolderPath);
                client.Authenticator = new HttpBasicAuthenticator(userName, password);

                client.Timeout = -1;
                var request = new RestRequest(Method.POST);
                request.AddHeader("Cookie", "cq-authoring-mode=TOUCH");

                request.AddFile(zipFileName, localFilePath);

                IRestResponse response = client.Execute(request);

                // Only 200 counts as success for an upload.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }




            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool CreateFolderOnAEM(string aemURL, string userName, string password, string cmsFolderPath)
        {
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                var client = new RestClient(aemURL + cmsFolderPath);
                client.Authenticator = new HttpBasicAuthenticator(userName, password);

                client.Timeout = -1;
                var request = new RestRequest(Method.POST);
                request.AddHeader("Cookie", "cq-authoring-mode=TOUCH");
                request.AlwaysMultipartFormData = true;
                // Sends the folder node type as a multipart form field.
                request.AddParameter("jcr:primaryType", "sling:Folder");


                IRestResponse response = client.Execute(request);

                // Unlike the upload, 201 Created is also accepted.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode== HttpStatusCode.Created )
                {
                    return true;
                }
                else
                {
                    return false;
                }




            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
