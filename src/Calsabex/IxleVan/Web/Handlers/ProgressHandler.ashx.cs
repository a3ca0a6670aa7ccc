/*
 * Answers upload progress polls. It reads a session id and an optional request id from the query
 * string, loads the matching state from IxleVanContext.SessionStorageProvider, and builds a JSON
 * object with JsonWriter. ReportProgress then sends that object as raw JSON, or wraps it in a
 * script that calls parent.IxleVanProgressReport. A cancel poll for a request that was never
 * stored saves a placeholder session and an errored request, so later polls see that error. Any
 * exception becomes an object with an "error" key and is sent the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Calsabex.IxleVan;
using Calsabex.IxleVan.Configuration;
using System.Text;
using Calsabex.IxleVan.Web;
using App.Uploads;

namespace Calsabex.IxleVan.Web.Handlers
{ 
    public class ProgressHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            try
            {
                string uploadSessionId, uploadRequestId;
                uploadRequestId = context.Request.QueryString["uploadRequestId"];
                uploadSessionId = context.Request.QueryString["uploadSessionId"];

                // Only the session id is required. An empty request id gives session-level status,
                // not an error.
                if (string.IsNullOrEmpty(uploadSessionId))
                    throw new HttpException(500, "uploadSessionId and uploadRequestId query string parameters must be specified when making a progress request.");

                if (string.IsNullOrEmpty(uploadRequestId))
                {
                    WriteSession(context, IxleVanContext.SessionStorageProvider.GetSession(uploadSessionId));
                }
                else
                {
                    UploadRequest req = IxleVanContext.SessionStorageProvider.GetRequest(uploadSessionId, uploadRequestId);

                    // This runs only when cancel=1, compared without regard to case, and no
                    // request is stored. A missing session is first created in the Uploading state
                    // and saved. Then a request is created with -1 as its third constructor
                    // argument, marked Error with RequestNotRecieved, and saved. It is also
                    // returned in this response.
                    if (req == null && string.Equals(context.Request.QueryString["cancel"], "1", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string uploadProfileName = context.Request.QueryString["Calsabex_IxleVan_UploadProfile"];

                        UploadSession session = IxleVanContext.SessionStorageProvider.GetSession(uploadSessionId);

                        if (session == null)
                        {
                            session = new UploadSession(uploadSessionId, uploadProfileName);
                            session.State = UploadState.Uploading;
                            IxleVanContext.SessionStorageProvider.SaveSession(session, true);
                        }

                        req = new UploadRequest(uploadSessionId, uploadRequestId, -1, uploadProfileName);
                        req.State = UploadState.Error;
                        req.ErrorType = UploadErrorType.RequestNotRecieved;
                        IxleVanContext.SessionStorageProvider.SaveRequest(req, true);
                    }

                    WriteRequest(context, req);
                }
            }
            catch (Exception ex)
            {
                // The profile is looked up only so ReportProgress can add its document.domain
                // line. With no profile name in the query, the error goes out without one.
                UploadProfileElement uploadProfile = null;

                string profileName = context.Request.QueryString["Calsabex_IxleVan_UploadProfile"];

                if (!string.IsNullOrEmpty(profileName))
                    uploadProfile = IxleVanContext.Config.UploadProfiles[profileName];

                var sb = new StringBuilder();
                sb.Append('{');
                JsonWriter.AppendPair(sb, "error", ex.ToString());
                sb.Append('}');
                ReportProgress(context, sb.ToString(), uploadProfile);
            }
        }

        /// <summary>
        /// A null request produces "{}", but it is still reported in the requested format.
        /// </summary>
        internal static void WriteRequest(HttpContext c, UploadRequest r)
        {
            var sb = new StringBuilder();
            sb.Append('{');
            if (r != null)
            {
                JsonWriter.AppendPair(sb, "uploadRequestId", r.UploadRequestId);
                JsonWriter.AppendPair(sb, "uploadSessionId", r.UploadSessionId);
                JsonWriter.AppendLong(sb, "position", r.Position);
                JsonWriter.AppendLong(sb, "contentLength", r.ContentLength);
                JsonWriter.AppendPair(sb, "errorType", r.ErrorType.ToString());

                if (r.Error != null)
                    JsonWriter.AppendPair(sb, "error", r.Error.Message);

                JsonWriter.AppendPair(sb, "state", r.State.ToString());

                // With two or more files, each file becomes its own object inside a "files" array.
                // With exactly one file, its fields, including its Data entries, are written
                // straight into the top-level object. With none, nothing about files is written.
                if (r.UploadedFiles.Count > 1)
                    sb.Append(",\"files\":[");

                foreach (UploadedFile f in r.UploadedFiles)
                {
                    StringBuilder s;

                    if (r.UploadedFiles.Count > 1)
                    {
                        s = new StringBuilder();
                        s.Append('{');
                    }
                    else
                        s = sb;

                    JsonWriter.AppendPair(s, "clientName", f.ClientName);
                    JsonWriter.AppendPair(s, "fileSelectorId", f.FileSelectorId);
                    JsonWriter.AppendPair(s, "sourceElement", f.SourceElement);

                    foreach (KeyValuePair<string, string> entry in f.Data)
                        JsonWriter.AppendPair(s, entry.Key, entry.Value);

                    if (r.UploadedFiles.Count > 1)
                    {
                        s.Append('}');
                        // The comma is skipped only for the first array element, when the buffer
                        // still ends in '['. For two files this gives "files":[{...},{...}].
                        if (sb[sb.Length - 1] != '[')
                            sb.Append(',');
                        sb.Append(s.ToString());
                    }
                }

                if (r.UploadedFiles.Count > 1)
                    sb.Append(']');
            }
            sb.Append('}');

            ReportProgress(c, sb.ToString(), r != null ? r.UploadProfile : null);
        }

        /// <summary>
        /// A null session yields "{}". Each ProcessingStatus entry is written as a top-level key
        /// next to uploadSessionId and state, so an entry using either name repeats that key.
        /// </summary>
        internal static void WriteSession(HttpContext c, UploadSession s)
        {
            var sb = new StringBuilder();
            sb.Append('{');
            if (s != null)
            {
                JsonWriter.AppendPair(sb, "uploadSessionId", s.UploadSessionId);
                JsonWriter.AppendPair(sb, "state", s.State.ToString());

                foreach (KeyValuePair<string, string> entry in s.ProcessingStatus)
                    JsonWriter.AppendPair(sb, entry.Key, entry.Value);
            }
            sb.Append('}');

            ReportProgress(c, sb.ToString(), s != null ? s.UploadProfile : null);
        }

        private static void ReportProgress(HttpContext c, string json, UploadProfileElement uploadProfile)
        {
            // Only format=json, compared without regard to case, gets the raw object. Any other
            // value, or none, gets an HTML script block meant to run inside a frame and pass the
            // object to the parent page.
            if (string.Equals(c.Request.QueryString["format"], "json", StringComparison.InvariantCultureIgnoreCase))
            {
                c.Response.ContentType = "application/json";
                c.Response.Write(json);
            }
            else
            {
                string domain = null;
                // Setting document.domain to the profile's value lets the frame call its parent
                // when the two pages share that domain.
                if (uploadProfile != null && !string.IsNullOrEmpty(uploadProfile.DocumentDomain))
                    domain = "document.domain=\"" + uploadProfile.DocumentDomain + "\";";

                c.Response.ContentType = "text/html";
                c.Response.Write("<script type=\"text/javascript\">" + domain + "parent.IxleVanProgressReport(" + json.Replace("<", "\\u003c") + ");</script>");
            }
        }

        #region IHttpHandler Members

        public bool IsReusable
        {
            // The handler keeps no instance state, so ASP.NET can reuse one instance for many
            // requests.
            get { return true; }
        }

        #endregion
    }
}
