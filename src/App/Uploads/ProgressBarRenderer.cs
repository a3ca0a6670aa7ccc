/*
 * Renders an upload progress element and builds the dictionary of settings handed to its client
 * side. Render writes nothing unless the options have a host control whose owning page holds a
 * progress-script item; otherwise it writes attributes, one style and an empty tag.
 * GetProgressValues needs a non-empty Key and throws without it. It may also flag the current
 * request's items, resolves the progress and parent URLs against the application path, and adds
 * most of the other entries only when they are set. Every dictionary key is a string fetched by
 * number from UploadProgressBar.
 */
using System;
using App.Uploads;
using Calsabex.Blobify.Abstract;
using Calsabex.IxleVan;
using Calsabex.IxleVan.Configuration;
using Calsabex.IxleVan.Storage;
using Calsabex.IxleVan.Storage.Streams;
using Calsabex.IxleVan.Web;
using Calsabex.IxleVan.Web.Controls;
using Calsabex.IxleVan.Web.Controls.Design;
using Calsabex.IxleVan.Web.Handlers;
using Calsabex.IxleVan.Web.SessionStorage;
using UploadConnector = Calsabex.IxleVan.Web.Mvc.UploadConnector;
using UploadProgressBar = Calsabex.IxleVan.Web.Mvc.UploadProgressBar;
using UploadProgressDisplay = Calsabex.IxleVan.Web.Mvc.UploadProgressDisplay;
namespace App.Uploads {
    using System.Collections.Generic;
    using System.Web.UI;
    internal sealed class ProgressBarRenderer: ProgressControlRenderer<IUploadElementOptions> {
        public override void Render(IUploadElementOptions options, HtmlTextWriter writer) {
            // The check short-circuits, so the page lookup runs only when a host control exists;
            // if either part is missing, no markup at all is written, not even an empty tag.
            if (((IRenderableControl)options).HostControl == null
                || ProgressScripts.GetPageItem(RenderHelper.GetOwnerPage(((IRenderableControl)options).HostControl, 915, 957)) == null) {
                return;
            }
            options.AddAttributesToRender(writer, UploadProgressBar.DecodeString4(147534954), null);
            RenderHelper.AddStyle(writer, UploadProgressBar.DecodeString2(1093363833), UploadProgressBar.LookupString(1604208100), 298, 260);
            // The tag is closed right after it is opened, so the element is written with no child
            // content.
            RenderHelper.BeginTag(writer, UploadProgressBar.DecodeString(1633892478), 556, 514);
            writer.RenderEndTag();
        }

        protected override Dictionary<string, object> GetProgressValues(IUploadElementOptions options) {
            Dictionary<string, object> result = new Dictionary<string, object>();
            // The Key read through the IRenderableControl cast is required, and the exception
            // message is also fetched by number.
            if (LicenseHandler.IsNullOrEmpty(((IRenderableControl)options).Key, 140, 154)) {
                throw new Exception(UploadProgressBar.LookupString(1604208005));
            }

            // The provider is taken either directly or from the inner provider of an adaptive
            // wrapper; any other provider leaves this null, and the flag below is skipped.
            SessionStateSessionStorageProvider sessionProvider = IxleVanContext.SessionStorageProvider as SessionStateSessionStorageProvider;
            if (sessionProvider == null && IxleVanContext.SessionStorageProvider is AdaptiveSessionStorageProvider) {
                sessionProvider = ((AdaptiveSessionStorageProvider)IxleVanContext.SessionStorageProvider).InnerProvider as SessionStateSessionStorageProvider;
            }
            // The flag is set to true in the current context's items only when the session-state
            // provider is in use and the session count is 0.
            if (sessionProvider != null
                && IxleVanDesigner.GetCount(FileList.GetSession(RestBlobPartInfo.GetCurrentHttpContext(1021, 963), 814, 881), 271, 307) == 0) {
                UploadConnector.GetItems(RestBlobPartInfo.GetCurrentHttpContext(66, 124), 135, 181)[UploadProgressBar.DecodeString4(147534955)] = true;
            }

            result[UploadProgressBar.DecodeString5(1898479259)] = ((IRenderableControl)options).Key;

            string progressUrl;
            // If options.Key is empty, a fixed fallback string is used instead; either value then
            // goes through the same two steps: resolution against the request's application path,
            // and then ApplyAppPath with 576 and 574, which XOR to 126.
            if (LicenseHandler.IsNullOrEmpty(options.Key, 511, 489)) {
                progressUrl = UploadProgressBar.DecodeString4(147534956);
            } else {
                progressUrl = options.Key;
            }
            progressUrl = UploadProgressDisplay.ResolveUrl(progressUrl, CalsabexScriptRenderer.GetApplicationPath(SqlFileStreamReadStream.GetRequest(RestBlobPartInfo.GetCurrentHttpContext(234, 212), 331, 308), 990, 1008), 586, 628);
            // HttpResponse.ApplyAppPathModifier adds the session ID to the path when cookieless
            // session state is active, and otherwise leaves it unchanged.
            progressUrl = PathHelper.ApplyAppPath(S3UploadStreamProvider.GetResponse(RestBlobPartInfo.GetCurrentHttpContext(249, 199), 490, 389), progressUrl, 576, 574);
            result[UploadProgressBar.DecodeString5(1898479258)] = progressUrl;

            // The parent URL goes through the same two steps, with 974 and 944, which also XOR to
            // 126.
            if (!LicenseHandler.IsNullOrEmpty(options.Parent, 834, 852)) {
                string parentUrl = UploadProgressDisplay.ResolveUrl(options.Parent, CalsabexScriptRenderer.GetApplicationPath(SqlFileStreamReadStream.GetRequest(RestBlobPartInfo.GetCurrentHttpContext(934, 920), 156, 227), 657, 703), 141, 179);
                parentUrl = PathHelper.ApplyAppPath(S3UploadStreamProvider.GetResponse(RestBlobPartInfo.GetCurrentHttpContext(976, 1006), 688, 735), parentUrl, 974, 944);
                result[UploadProgressBar.DecodeText(538865098)] = parentUrl;
            }
            // Empty optional strings are left out, so the client finds these keys missing rather
            // than empty.
            if (!LicenseHandler.IsNullOrEmpty(options.Footnote, 262, 272)) {
                result[UploadProgressBar.DecodeString2(1093363729)] = options.Footnote;
            }
            if (!LicenseHandler.IsNullOrEmpty(options.Tooltip, 972, 986)) {
                result[UploadProgressBar.DecodeString2(1093363728)] = options.Tooltip;
            }
            if (!LicenseHandler.IsNullOrEmpty(options.Caption, 305, 295)) {
                result[UploadProgressBar.DecodeString2(1093363743)] = options.Caption;
            }

            // An upload control can only be searched for when the options object is itself a
            // Control. If one is found, its unique ID and a postback reference built from the
            // owning page's client script are added.
            if (options is Control) {
                Control uploadControl = ProgressScripts.FindUploadControl((Control)options);
                if (uploadControl != null) {
                    result[UploadProgressBar.DecodeString5(1898479261)] = UploadDisconnectedException.GetUniqueId(uploadControl, 237, 173);
                    result[UploadProgressBar.DecodeText(538865099)] = UploadStreamProviderElement.GetPostBackReference(JsonWriter.GetClientScript(RenderHelper.GetOwnerPage(uploadControl, 445, 403), 846, 869), (Control)options, null, 356, 356);
                }
            }

            // Watermark, Placeholder and Url are stored every time, even when null, since a
            // dictionary value may be null.
            result[UploadProgressBar.DecodeString2(1093363742)] = options.Watermark;
            // Boxing a nullable that has a value stores the underlying value, so the client
            // receives a plain true or false.
            if (options.Collapsible.HasValue) {
                result[UploadProgressBar.DecodeString2(1093363741)] = options.Collapsible;
            }
            if (options.Required.HasValue) {
                result[UploadProgressBar.LookupString(1604208004)] = options.Required;
            }
            result[UploadProgressBar.DecodeString2(1093363740)] = options.Placeholder;
            result[UploadProgressBar.DecodeText(538865096)] = options.Url;

            // When HostControl has no value, the upload profile configured for options.Url is
            // looked up instead. Its AllowPartialError is added only if a profile is returned, so
            // a null result adds nothing.
            if (options.HostControl.HasValue) {
                result[UploadProgressBar.DecodeText(538865097)] = options.HostControl.Value;
            } else {
                UploadProfileElement profile = IxleVanContext.Config.UploadProfiles[options.Url];
                if (profile != null) {
                    result[UploadProgressBar.DecodeString(1633892477)] = profile.AllowPartialError;
                }
            }

            if (!LicenseHandler.IsNullOrEmpty(options.Path, 790, 768)) {
                result[UploadProgressBar.DecodeString(1633892476)] = options.Path;
            }
            if (!LicenseHandler.IsNullOrEmpty(options.Tag, 873, 895)) {
                result[UploadProgressBar.DecodeString(1633892467)] = options.Tag;
            }
            // These five strings are checked with string.IsNullOrEmpty directly, and each is added
            // only when non-empty.
            if (!string.IsNullOrEmpty(options.Message)) {
                result[UploadProgressBar.DecodeString(1633892466)] = options.Message;
            }
            if (!string.IsNullOrEmpty(options.Note)) {
                result[UploadProgressBar.DecodeString(1633892465)] = options.Note;
            }
            if (!string.IsNullOrEmpty(options.Summary)) {
                result[UploadProgressBar.DecodeString(1633892464)] = options.Summary;
            }
            if (!string.IsNullOrEmpty(options.Summary2)) {
                result[UploadProgressBar.DecodeString(1633892471)] = options.Summary2;
            }
            if (!string.IsNullOrEmpty(options.Description)) {
                result[UploadProgressBar.DecodeString(1633892470)] = options.Description;
            }
            // A null or empty attribute collection is left out entirely.
            if (options.Attributes != null && options.Attributes.Count > 0) {
                result[UploadProgressBar.DecodeString5(1898479260)] = options.Attributes;
            }
            return result;
        }

        public ProgressBarRenderer() {
        }

        /// <summary>
        /// Returns uri.Host only when the XOR is 59.
        /// </summary>
        internal static string GetUriHost(Uri uri, int key, int check) {
            while ((check ^ key) != 59) {
            }
            return uri.Host;
        }

        /// <summary>
        /// Returns only when the XOR is 75; an index outside the string throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal static char GetCharAt(string text, int index, int key, int check) {
            while ((check ^ key) != 75) {
            }
            return text[index];
        }
    }
}
