/*
 * Provides an abstract PdfSharp report whose page count is worked out from a ScheduleControl's
 * employee count and rowsPerPage. It fills the author, title and creator metadata from SettingsHub
 * and the schedule. It applies 128-bit encryption with an owner password that permits printing but
 * blocks annotation, assembly, content extraction, form filling and modification.
 */
using System;
using System.Windows.Forms;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Security;

abstract class RowBasedPdfReport : PdfReportBase
{
    #region Zmienne
    protected ScheduleControl source;
    protected int rowsPerPage;
    #endregion

    public RowBasedPdfReport(ScheduleControl schedule, PdfSharp.PageSize size, bool isSecured)
    {
        // A null schedule is rejected before any state is set.
        if (schedule == null) throw new ArgumentNullException("tr");

        this.source = schedule;

        this.pageSize = size;
        this.secured = isSecured;
    }

    public override ReportResult CreatePdf(string target)
    {
        ReportResult result = base.CreatePdf(target);
        return result;
    }

    protected override void CountPages()
    {
        int rows = source.GetEmployeeCount();

        // rowsPerPage must be set above zero by the subclass before CreatePdf runs, otherwise this
        // division throws. For example, 25 rows at 10 per page gives 2, plus 1 for the remaining 5
        // rows, so 3 pages; 0 rows still gives one page.
        this.pageCount = rows / rowsPerPage;

        if (rows == 0 || (rows % rowsPerPage) > 0) this.pageCount++;
    }

    protected override void SetDocumentInfo()
    {
        PdfDocumentInformation info = document.Info;

        string text;
        text = string.Empty;

        // Author becomes the owner followed by ", ", or stays empty when there is no owner.
        if (!string.IsNullOrEmpty(SettingsHub.GetOwner()))
        {
            text += SettingsHub.GetOwner();
            text += ", ";
        }

        info.Author = text;
        // The title joins the schedule name, its lower-cased schedule label and the year, ending
        // with a full stop.
        info.Title = "Protokół " + source.GetName()
            + " - " + source.GetScheduleName().ToLower() + " " + source.GetYear() + ".";

        text = "Grafik(Soft " + Application.ProductVersion;

        if (!string.IsNullOrEmpty(SettingsHub.GetOwner()))
        {
            text += ", ";
        }
        else
        {
            text += ".";
        }

        info.Creator = text;
    }

    protected override void ApplySecurity()
    {
        PdfSecuritySettings settings = document.SecuritySettings;

        // Encryption is switched on before the permissions are set.
        this.document.SecurityHandler.SetEncryptionToV2With128Bits();
        settings.OwnerPassword = "PDF_OWNER_PASSWORD";
        settings.PermitAnnotations = false;
        settings.PermitAssembleDocument = false;
        settings.PermitExtractContent = false;
        settings.PermitFormsFill = false;
        settings.PermitModifyDocument = false;
        settings.PermitPrint = true;
        settings.PermitFullQualityPrint = true;
    }
}
