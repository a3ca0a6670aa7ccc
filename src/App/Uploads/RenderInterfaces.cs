/*
 * Declares the contracts the upload controls use to render themselves and to receive multipart
 * request data. Several interfaces extend IRenderableControl and redeclare Key, HostControl and
 * Parent with new, changing their types. A class that implements one of them must supply both the
 * base and the redeclared members, at least one set through explicit interface implementation.
 * IRequestBuffer is shaped for part-by-part input: headers when a part starts, its bytes, then an
 * end signal.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Collections.Specialized;
using Calsabex.IxleVan.Storage;
using System.Web.UI;
using Calsabex.IxleVan.Web;
using Calsabex.IxleVan.Web.Mvc;

namespace App.Uploads
{
    /// <summary>
    /// Visible and Enabled are bool?, so a value can be absent as well as true or false.
    /// </summary>
    internal interface IRenderOptions : IRenderableControl
    {
        new Template HostControl { get; }
        new string Key { get; }
        new string Parent { get; }
        string Culture { get; }
        string Alignment { get; }
        string Style { get; }
        System.Nullable<bool> Visible { get; }
        System.Nullable<bool> Enabled { get; }
    }

    internal interface ITemplateRenderable : IRenderableControl
    {
        new Template HostControl { get; }
        new string Key { get; }
        new string Parent { get; }
        string SelectedCssClass { get; }
        string DisabledCssClass { get; }
        string HoverCssClass { get; }
        string ScriptText { get; }
        string ToolTip { get; }
    }
    
    /// <summary>
    /// The shared base contract: identity, the hosting control, a parent link and attribute
    /// rendering that takes a CSS class and style alongside the writer.
    /// </summary>
    internal interface IRenderableControl
    {
        string Key { get; }
        System.Web.UI.Control HostControl { get; }
        IRenderableControl Parent { get; }
        void AddAttributesToRender(HtmlTextWriter writer, string cssClass, string style);
    }

    /// <summary>
    /// Redeclares even Key and Parent as Template, so callers holding this interface get a Template
    /// where the base gives a string or control.
    /// </summary>
    internal interface ITemplateOptions : IRenderableControl
    {
        new Template HostControl { get; }
        new Template Key { get; }
        new Template Parent { get; }
        Template LoadingTemplate { get; }
        Template ProgressTemplate { get; }
        string Separator { get; }
        string Watermark { get; }
        System.Nullable<int> MaxWidth { get; }
        System.Nullable<int> MaxHeight { get; }
        string Title { get; }
        System.Nullable<bool> ShowIcon { get; }
        System.Nullable<bool> ShowLabel { get; }
        string IconUrl { get; }
        string Caption { get; }
        string Footer { get; }
        string Label { get; }
        string Hint { get; }
    }

    /// <summary>
    /// HostControl is redeclared as bool?, unrelated to the base Control type.
    /// </summary>
    internal interface IUploadElementOptions : IRenderableControl
    {
        new System.Nullable<bool> HostControl { get; }
        new string Key { get; }
        new string Parent { get; }
        string Footnote { get; }
        string Tooltip { get; }
        string Caption { get; }
        string Watermark { get; }
        System.Nullable<bool> Collapsible { get; }
        System.Nullable<bool> Required { get; }
        string Placeholder { get; }
        string Url { get; }
        string Path { get; }
        string Tag { get; }
        string Message { get; }
        string Note { get; }
        string Summary { get; }
        string Summary2 { get; }
        string Description { get; }
        System.Collections.Generic.Dictionary<string, string> Attributes { get; }
    }

    /// <summary>
    /// One overload takes an explicit HtmlTextWriter and the other takes only the control.
    /// </summary>
    internal interface IAttributeWriter
    {
        void Render(IRenderableControl control);
        void Render(IRenderableControl control, HtmlTextWriter writer);
    }

    internal interface IRequestBuffer
    {
        void StartPart(NameValueCollection headers);
        /// <summary>
        /// The buffer is passed by ref, so an implementation may replace the caller's array
        /// reference.
        /// </summary>
        void WriteData(ref System.Byte[] buffer, int offset, int count);
        /// <summary>
        /// Ends the current part: isLastPart when the body ends with it, isComplete when all its
        /// data arrived.
        /// </summary>
        void EndPart(bool isLastPart, bool isComplete);
    }

    /// <summary>
    /// Unlike the option interfaces, it adds members without redeclaring any base ones.
    /// </summary>
    internal interface ITemplateBinding : IRenderableControl
    {
        string TagName { get; }
        string MarkerClassName { get; }
        string DesignContent { get; }
        Template Template { get; }
    }
}
