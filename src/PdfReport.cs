/*
 * Base for tabular PDF reports built from a DataTable with PDFsharp. The constructor prepares
 * pens, fonts and text alignments, then builds every label string. The overrides fill in steps of
 * the base report: encryption with only printing allowed, page size picked in a dialog, and author
 * and creator metadata taken from the configured owner and the program version.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Security;

internal abstract class PdfReport : PdfReportBase
{
    protected DateTime ReportDate;
    protected DataTable Table;
    protected Int16 RowLimit;
    protected ReportContext Settings;

    /// <summary>
    /// Line widths in points, from heaviest to lightest, for table borders and rules.
    /// </summary>
    protected XPen    ThickPen = new XPen(XColors.Black, 2.0);
    protected XPen    MediumPen = new XPen(XColors.Black, 1.3);
    protected XPen    ThinPen = new XPen(XColors.Black, 0.5);
    protected XStringFormat CenterFormat = new XStringFormat();
    protected XStringFormat LeftMiddleFormat = new XStringFormat();
    protected XStringFormat RightMiddleFormat = new XStringFormat();
    protected XStringFormat LeftTopFormat = new XStringFormat();
    protected XStringFormat RightTopFormat = new XStringFormat();

    private   XPdfFontOptions fontOptions;
    protected XFont TitleFont;
    protected XFont HeaderFont;
    protected XFont BodyFont;
    protected XFont SmallFont;
    protected XFont SmallBoldFont;
    protected DurationFormatter Layout;

    protected String ReportTitle, InfoLine1, InfoLine2, InfoLine3, InfoLine4, InfoLine5, InfoLine6, InfoLine7, InfoLine8, InfoLine9, InfoLine10, InfoLine11, InfoLine12, InfoLine13, InfoLine14, InfoLine15, InfoLine16, InfoLine17, InfoLine18, InfoLine19;

    /// <summary>
    /// RowLimit and Settings are only stored here; derived reports read them when drawing.
    /// </summary>
    public PdfReport(DataTable table, ReportContext context, Int16 rowLimit) : base()
    {
        this.Layout   = new DurationFormatter();
        this.Table = table;
        RowLimit    = rowLimit;
        Settings  = context;
        // Unicode encoding lets the fonts render characters outside the basic Latin set.
        fontOptions      = new XPdfFontOptions(PdfFontEncoding.Unicode, PdfFontEmbedding.Default);
        // Every font uses the same family name from resources; only the size (12, 10 or 8) and the
        // style differ.
        TitleFont   = new XFont(StringResources.esp(563558342), 12, XFontStyleEx.Bold | XFontStyleEx.Underline, fontOptions);
        HeaderFont   = new XFont(StringResources.esp(563558342), 10, XFontStyleEx.Bold,       fontOptions);
        BodyFont   = new XFont(StringResources.esp(563558342), 10, XFontStyleEx.Regular,    fontOptions);
        SmallFont   = new XFont(StringResources.esp(563558342), 08, XFontStyleEx.Regular,    fontOptions);
        SmallBoldFont   = new XFont(StringResources.esp(563558342), 08, XFontStyleEx.Bold,       fontOptions);
        // Each format pairs a horizontal alignment (Near is left, Far is right) with a vertical
        // one, giving centred, left or right middle, and left or right top placement.
        CenterFormat.Alignment          = XStringAlignment.Center;
        CenterFormat.LineAlignment      = XLineAlignment.Center;
        LeftMiddleFormat.Alignment          = XStringAlignment.Near;
        LeftMiddleFormat.LineAlignment      = XLineAlignment.Center;
        RightMiddleFormat.Alignment          = XStringAlignment.Far;
        RightMiddleFormat.LineAlignment      = XLineAlignment.Center;
        LeftTopFormat.Alignment          = XStringAlignment.Near;
        LeftTopFormat.LineAlignment      = XLineAlignment.Near;
        RightTopFormat.Alignment          = XStringAlignment.Far;
        RightTopFormat.LineAlignment      = XLineAlignment.Near;
        // Runs last, after fonts and formats exist; since it is virtual, an override in a derived
        // class runs before that class's own constructor body.
        this.InitializeLabels();
    }

    protected override void ApplySecurity()
    {
    	var security = document.SecuritySettings;

        // The encryption mode is set before the passwords and permissions that depend on it.
        this.document.SecurityHandler.SetEncryptionToV2With128Bits();
        security.OwnerPassword                       = StringResources.esp(563556410);
        security.PermitAnnotations                   = false;
        security.PermitAssembleDocument              = false;
        security.PermitExtractContent                = false;
        security.PermitFormsFill                     = false;
        security.PermitModifyDocument                = false;
        // Printing, including full-quality printing, is the only permission left on; annotation,
        // assembly, content extraction, form filling and modification are all switched off.
        security.PermitPrint                         = true;
        security.PermitFullQualityPrint              = true;
    }
    /// <summary>
    /// The dialog is disposed whenever the method leaves the using block, even if ShowDialog
    /// throws.
    /// </summary>
    protected override void CountPages()
    {
        using (var dialog = new PrintOptionsDialog())
        {
            // Cancel or close falls back to A4 instead of leaving pageSize unset.
            if (dialog.ShowDialog() == DialogResult.OK)
                pageSize = dialog.GetPageSize();
            else
                pageSize = PageSize.A4;

            // Read on both paths, so the flag follows the dialog's state even when the user
            // cancels.
            secured = dialog.IsColorEnabled();
        }
    }
    protected override void SetDocumentInfo()
    {
        var text  = String.Empty;

        // With no owner set, Author stays empty.
        if (!String.IsNullOrEmpty(SettingsHub.GetOwner()))
            text += SettingsHub.GetOwner() + StringResources.esp(563556520);

        documentInfo.Author       = text;
        text                = StringResources.esp(563556456) + Application.ProductVersion;

        // The creator text ends with one of two suffixes, depending on whether an owner is
        // configured.
        if (!String.IsNullOrEmpty(SettingsHub.GetOwner()))
            text += StringResources.esp(563556520);
        else
            text += StringResources.esp(563556442);

        documentInfo.Creator      = text;
    }
    /// <summary>
    /// Returns the label alone when value is null or empty; otherwise label, a separator string,
    /// the value and a closing bracket, for example label plus separator plus a settings value plus
    /// ']'.
    /// </summary>
    protected String BuildLabel(String label, String value)
    {
        // An initial capacity of 64 only reserves space; longer text still works.
        var builder = new StringBuilder(64);

        builder.Append(label);

        if (!String.IsNullOrEmpty(value))
        {
            builder.Append(StringResources.esp(563558815));
            builder.Append(value);
            builder.Append(']');
        }

        return builder.ToString();
    }
    protected virtual void InitializeLabels()
    {
        ReportTitle = StringResources.esp(563558790);
        InfoLine1 = BuildLabel(StringResources.esp(563547956), SettingsStore.GetText11());
        InfoLine2 = BuildLabel(StringResources.esp(563547948), SettingsStore.GetText02());
        InfoLine3 = BuildLabel(StringResources.esp(563547910), SettingsStore.GetText04());
        InfoLine4 = BuildLabel(StringResources.esp(563546364), SettingsStore.GetText03());
        InfoLine5 = BuildLabel(StringResources.esp(563546321), SettingsStore.GetText06());
        InfoLine6 = BuildLabel(StringResources.esp(563546314), SettingsStore.GetText05());
        InfoLine7 = BuildLabel(StringResources.esp(563546273), SettingsStore.GetText08());
        // These three lines take no settings value, so they are plain resource text with no
        // bracketed part.
        InfoLine8 = StringResources.esp(563546246);
        InfoLine9 = StringResources.esp(563546232);
        InfoLine10 = StringResources.esp(563546167);
        InfoLine11 = BuildLabel(StringResources.esp(563546145), SettingsStore.GetText18());
        InfoLine12 = BuildLabel(StringResources.esp(563546612), SettingsStore.GetText19());
        InfoLine13 = BuildLabel(StringResources.esp(563546565), SettingsStore.GetText07());
        InfoLine14 = BuildLabel(StringResources.esp(563546536), SettingsStore.GetText12());
        InfoLine15 = BuildLabel(StringResources.esp(563546495), SettingsStore.GetText13());
        InfoLine16 = BuildLabel(StringResources.esp(563546422), SettingsStore.GetText14());
        InfoLine17 = BuildLabel(StringResources.esp(563546387), SettingsStore.GetText15());
        InfoLine18 = BuildLabel(StringResources.esp(563546834), SettingsStore.GetText16());
        InfoLine19 = BuildLabel(StringResources.esp(563546793), SettingsStore.GetText17());
    }
}
