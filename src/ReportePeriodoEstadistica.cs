using System;
using System.Data;
using System.Text;
using System.Globalization;
using PdfSharp.Drawing;

/// <summary>
/// Caption provider. Each method returns one string from ResourceText under the culture chosen in
/// the constructor.
/// </summary>
internal sealed class LocalizedTexts : ITextProvider
{
    /*****************************   CONSTRUCTOR   *****************************/
    public LocalizedTexts()
    {
        // The culture is passed to ResourceText itself, not kept in this object. Any later call
        // that changes it there also changes what these methods return.
        ResourceText.cov(new CultureInfo(StringResources.esp(563568849)));
    }

    /*****************************   LANG   *****************************/
    #region     LANG

    public string titulo_lang1()
    {
        // The method numbers do not follow the order of the ResourceText members they read. Keep
        // each pairing as it is when adding or moving captions.
        return ResourceText.cps();
    }

    public string titulo_lang2()
    {
        return ResourceText.cqc();
    }

    public string titulo_lang3()
    {
        return ResourceText.cqe();
    }
    public string titulo_lang4()
    {
        return ResourceText.cqg();
    }
    public string titulo_lang5()
    {
        return ResourceText.cqf();
    }
    public string titulo_lang6()
    {
        return ResourceText.cqk();
    }
    public string titulo_lang7()
    {
        return ResourceText.cql();
    }
    public string titulo_lang8()
    {
        return ResourceText.cqm();
    }
    public string titulo_lang9()
    {
        return ResourceText.cqo();
    }
    public string titulo_lang10()
    {
        return ResourceText.cqi();
    }
    public string titulo_lang11()
    {
        return ResourceText.cqb();
    }
    public string titulo_lang12()
    {
        return ResourceText.cqh();
    }
    public string titulo_lang13()
    {
        return ResourceText.cpt();
    }
    public string titulo_lang14()
    {
        return ResourceText.cqn();
    }
    public string titulo_lang15()
    {
        return ResourceText.cpy();
    }
    public string titulo_lang16()
    {
        return ResourceText.cqa();
    }
    public string titulo_lang17()
    {
        return ResourceText.cpz();
    }
    public string titulo_lang18()
    {
        return ResourceText.cpx();
    }
    public string titulo_lang19()
    {
        return ResourceText.cpw();
    }
    public string titulo_lang20()
    {
        return ResourceText.cpv();
    }
    public string titulo_lang21()
    {
        return ResourceText.cpu();
    }
    public string titulo_lang22()
    {
        return ResourceText.cqd();
    }
    public string titulo_lang23()
    {
        return ResourceText.cqj();
    }
    public string titulo_lang24()
    {
        return ResourceText.cpf();
    }
    public string titulo_lang25()
    {
        return ResourceText.cph();
    }
    public string titulo_lang26()
    {
        return ResourceText.cpi();
    }
    public string titulo_lang27()
    {
        return ResourceText.cpp();
    }
    public string titulo_lang28()
    {
        return ResourceText.cpn();
    }
    public string titulo_lang29()
    {
        return ResourceText.cpg();
    }
    public string titulo_lang30()
    {
        return ResourceText.cpo();
    }
    public string titulo_lang31()
    {
        return ResourceText.cpr();
    }
    public string titulo_lang32()
    {
        return ResourceText.cpj();
    }
    public string titulo_lang33()
    {
        return ResourceText.cpk();
    }
    public string titulo_lang34()
    {
        return ResourceText.cpl();
    }
    public string titulo_lang35()
    {
        return ResourceText.cpm();
    }
    public string titulo_lang36()
    {
        return ResourceText.cpq();
    }
    public string titulo_lang37()
    {
        return ResourceText.crg();
    }
    public string titulo_lang38()
    {
        return ResourceText.crm();
    }
    public string titulo_lang39()
    {
        return ResourceText.crl();
    }
    public string titulo_lang40()
    {
        return ResourceText.crk();
    }
    public string titulo_lang41()
    {
        return ResourceText.crj();
    }
    public string titulo_lang42()
    {
        return ResourceText.cri();
    }
    public string titulo_lang43()
    {
        return ResourceText.crh();
    }
    public string titulo_lang44()
    {
        return ResourceText.crn();
    }
    public string titulo_lang45()
    {
        return ResourceText.cqx();
    }
    public string titulo_lang46()
    {
        return ResourceText.crf();
    }
    public string titulo_lang47()
    {
        return ResourceText.cre();
    }
    public string titulo_lang48()
    {
        return ResourceText.cqy();
    }
    public string titulo_lang49()
    {
        return ResourceText.cra();
    }
    public string titulo_lang50()
    {
        return ResourceText.cqz();
    }
    public string titulo_lang51()
    {
        return ResourceText.crb();
    }
    public string titulo_lang52()
    {
        return ResourceText.crd();
    }
    public string titulo_lang53()
    {
        return ResourceText.crc();
    }
    public string titulo_lang54()
    {
        return ResourceText.cqp();
    }
    public string titulo_lang55()
    {
        return ResourceText.cqu();
    }
    public string titulo_lang56()
    {
        return ResourceText.cqw();
    }
    public string titulo_lang57()
    {
        return ResourceText.cqv();
    }
    public string titulo_lang58()
    {
        return ResourceText.cqq();
    }
    public string titulo_lang59()
    {
        return ResourceText.cqs();
    }
    public string titulo_lang60()
    {
        return ResourceText.cqr();
    }
    public string titulo_lang61()
    {
        return ResourceText.cqt();
    }
    public string titulo_lang62()
    {
        return ResourceText.cru();
    }
    public string titulo_lang63()
    {
        return ResourceText.csd();
    }
    public string titulo_lang64()
    {
        return ResourceText.crz();
    }
    public string titulo_lang65()
    {
        return ResourceText.cow();
    }
    /// <summary>
    /// Named columna_ unlike the rest of the series. Renaming it changes what callers must use.
    /// </summary>
    public string columna_lang66()
    {
        return ResourceText.crs();
    }
    public string titulo_lang67()
    {
        return ResourceText.crx();
    }
    public string titulo_lang68()
    {
        return ResourceText.cro();
    }
    public string titulo_lang69()
    {
        return ResourceText.crv();
    }
    public string titulo_lang70()
    {
        return ResourceText.cse();
    }
    public string titulo_lang71()
    {
        return ResourceText.csa();
    }
    public string titulo_lang72()
    {
        return ResourceText.cox();
    }
    public string titulo_lang73()
    {
        return ResourceText.crt();
    }
    public string titulo_lang74()
    {
        return ResourceText.cry();
    }
    public string titulo_lang75()
    {
        return ResourceText.crp();
    }
    public string titulo_lang76()
    {
        return ResourceText.csb();
    }
    public string titulo_lang77()
    {
        return ResourceText.cpc();
    }
    public string titulo_lang78()
    {
        return ResourceText.cpe();
    }
    public string titulo_lang79()
    {
        return ResourceText.coz();
    }
    public string titulo_lang80()
    {
        return ResourceText.cpd();
    }
    public string titulo_lang81()
    {
        // Reads jsq, which lies outside the pattern of neighbouring members. Check this pairing
        // separately when editing.
        return ResourceText.jsq();
    }
    public string titulo_lang82()
    {
        return ResourceText.cpa();
    }
    public string titulo_lang83()
    {
        return ResourceText.crw();
    }
    public string titulo_lang84()
    {
        return ResourceText.csc();
    }
    public string titulo_lang85()
    {
        return ResourceText.crr();
    }
    public string titulo_lang86()
    {
        return ResourceText.cpb();
    }
    public string titulo_lang87()
    {
        return ResourceText.coy();
    }
    public string titulo_lang88()
    {
        return ResourceText.crq();
    }


    #endregion
}

//***************************************************************************************
//***************************************************************************************
internal sealed class DateRangeSection : PdfTableReport
{
    /// <summary>
    /// Section covering whole months from a start month to an end month. The title names the range,
    /// and the same start, progress and finish notices are raised.
    /// </summary>
    private BuildStartedHandler onBeforeCrearReporte;
    private PageHandler onProgreso;
    private BuildFinishedHandler onFinCrearReporte;

    /*****************************   DATA   *****************************/
    private DateTime nFECHA_INI;
    /// <summary>
    /// Both dates hold day 1 of their month. The end is widened to its last day only when the
    /// document title is built.
    /// </summary>
    private DateTime nFECHA_FIN;

    /*****************************   CONSTRUCTOR   *****************************/
    public DateRangeSection(DataTable tabla, ReportContext EMPRESA, short AÑO_INI, byte MES_INI, short AÑO_FIN, byte MES_FIN) : base(tabla, EMPRESA, AÑO_INI)
    {
        pageCount = 1;
        // new DateTime throws ArgumentOutOfRangeException for a month outside 1..12, so a MES_INI
        // or MES_FIN of 0 or above 12 fails here.
        nFECHA_INI = new DateTime(AÑO_INI, MES_INI, 1);
        nFECHA_FIN = new DateTime(AÑO_FIN, MES_FIN, 1);
    }

    /*****************************   EVENTOS   *****************************/
    public override void AddBuildStartedHandler(BuildStartedHandler handler)
    {
        onBeforeCrearReporte += handler;
    }

    public override void RemoveBuildStartedHandler(BuildStartedHandler handler)
    {
        onBeforeCrearReporte -= handler;
    }

    public override void AddPageHandler(PageHandler handler)
    {
        onProgreso += handler;
    }

    public override void RemovePageHandler(PageHandler handler)
    {
        onProgreso -= handler;
    }

    public override void AddBuildFinishedHandler(BuildFinishedHandler handler)
    {
        onFinCrearReporte += handler;
    }

    public override void RemoveBuildFinishedHandler(BuildFinishedHandler handler)
    {
        onFinCrearReporte -= handler;
    }

    /*****************************   CREAR PDF   *****************************/
    public override ReportResult CreatePdf(string ruta)
    {
        // A delegate with no subscribers is null, so it is checked before invoking.
        if (onBeforeCrearReporte != null)
            onBeforeCrearReporte();

        ReportResult resultado = base.CreatePdf(ruta);

        // Skipped if base.CreatePdf throws.
        if (onFinCrearReporte != null)
            onFinCrearReporte();

        return resultado;
    }

    /*****************************   GENERAR CABECERA   *****************************/
    override protected void CountPages()
    {
        base.CountPages();

        if (onProgreso != null)
        {
            pageIndex = 5;
            onProgreso(this , pageIndex);
        }
    }

    /*************************************************************************************/
    override protected void SetDocumentInfo()
    {
        base.SetDocumentInfo();
        // Moves the end to the last day of its month. For example, a February end month gives day
        // 29 in a leap year and day 28 otherwise.
        DateTime fin = new DateTime(nFECHA_FIN.Year, nFECHA_FIN.Month, DateTime.DaysInMonth(nFECHA_FIN.Year, nFECHA_FIN.Month));

        // ToShortDateString formats with the current thread culture, so the title's date layout
        // follows it.
        documentInfo.Title = StringResources.esp(563557214) + nFECHA_INI.ToShortDateString() + StringResources.esp(563557176) + fin.ToShortDateString() + StringResources.esp(563556639);

        if (onProgreso != null)
        {
            pageIndex = 10;
            onProgreso(this, pageIndex);
        }
    }

    /*************************************************************************************/
    override protected void ApplySecurity()
    {
        base.ApplySecurity();

        if (onProgreso != null)
        {
            pageIndex = 15;
            onProgreso(this, pageIndex);
        }
    }

    override protected void DrawPageHeader(XGraphics g, double coordX, double coordY)
    {
        StringBuilder titulo = new StringBuilder(512);

        // When the end month is not after the start month, only the start month is named.
        if (nFECHA_FIN > nFECHA_INI)
        {
            titulo.Append(StringResources.esp(563557214));
            // Names is indexed by Month - 1, so it needs twelve entries with January at index 0.
            // ToLower uses the current culture.
            titulo.Append(MonthNames.Names[nFECHA_INI.Month - 1].ToLower()).Append(' ').Append(nFECHA_INI.Year.ToString());
            titulo.Append(StringResources.esp(563557176));
            titulo.Append(MonthNames.Names[nFECHA_FIN.Month - 1].ToLower()).Append(' ').Append(nFECHA_FIN.Year.ToString());
        }
        else
        {
            titulo.Append(StringResources.esp(563557165));
            titulo.Append(MonthNames.Names[nFECHA_INI.Month - 1].ToLower()).Append(' ').Append(nFECHA_INI.Year.ToString());
        }
        titulo.Append(StringResources.esp(563556639));

        // The printed header uses month names, while the document title uses short dates.
        g.DrawString(titulo.ToString(), TitleFont, System.Drawing.Brushes.Black, coordX, coordY);
    }


    override protected void OnBeforeBuild()
    {
        if (onProgreso != null)
            onProgreso(this, pageIndex); 
    }
}

//***************************************************************************************
//***************************************************************************************
internal sealed class CultureChangedEventArgs : EventArgs
{
    /// <summary>
    /// The constructor stores the argument unchecked, so Culture() returns null if null was passed.
    /// </summary>
    private CultureInfo culture;

    /*****************************   CONSTRUCTOR   *****************************/
    public CultureChangedEventArgs(CultureInfo culture)
    {
        this.culture = culture;
    }

    public CultureInfo Culture()
    {
        return culture;
    }
}
