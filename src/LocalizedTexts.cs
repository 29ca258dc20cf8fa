using System;
using System.Globalization;


/// <summary>
/// Caption provider. Each method returns one string from LocalizedText under the culture chosen in
/// the constructor.
/// </summary>
internal sealed class LocalizedTexts : ITextProvider
{
    /*****************************   CONSTRUCTOR   *****************************/
    public LocalizedTexts()
    {
        // The culture is passed to LocalizedText itself, not kept in this object. Any later call
        // that changes it there also changes what these methods return.
        LocalizedText.SetCulture(new CultureInfo(StringResources.esp(563568849)));
    }

    /*****************************   LANG   *****************************/
    #region     LANG

    public string Text01()
    {
        // The method numbers do not follow the order of the LocalizedText members they read. Keep
        // each pairing as it is when adding or moving captions.
        return LocalizedText.LocalizedString023();
    }

    public string Text02()
    {
        return LocalizedText.LocalizedString033();
    }

    public string Text03()
    {
        return LocalizedText.LocalizedString035();
    }
    public string Text04()
    {
        return LocalizedText.LocalizedString037();
    }
    public string Text05()
    {
        return LocalizedText.LocalizedString036();
    }
    public string Text06()
    {
        return LocalizedText.LocalizedString041();
    }
    public string Text07()
    {
        return LocalizedText.LocalizedString042();
    }
    public string Text08()
    {
        return LocalizedText.LocalizedString043();
    }
    public string Text09()
    {
        return LocalizedText.LocalizedString045();
    }
    public string Text10()
    {
        return LocalizedText.LocalizedString039();
    }
    public string Text11()
    {
        return LocalizedText.LocalizedString032();
    }
    public string Text12()
    {
        return LocalizedText.LocalizedString038();
    }
    public string Text13()
    {
        return LocalizedText.LocalizedString024();
    }
    public string Text14()
    {
        return LocalizedText.LocalizedString044();
    }
    public string Text15()
    {
        return LocalizedText.LocalizedString029();
    }
    public string Text16()
    {
        return LocalizedText.LocalizedString031();
    }
    public string Text17()
    {
        return LocalizedText.LocalizedString030();
    }
    public string Text18()
    {
        return LocalizedText.LocalizedString028();
    }
    public string Text19()
    {
        return LocalizedText.LocalizedString027();
    }
    public string Text20()
    {
        return LocalizedText.LocalizedString026();
    }
    public string Text21()
    {
        return LocalizedText.LocalizedString025();
    }
    public string Text22()
    {
        return LocalizedText.LocalizedString034();
    }
    public string Text23()
    {
        return LocalizedText.LocalizedString040();
    }
    public string Text24()
    {
        return LocalizedText.LocalizedString010();
    }
    public string Text25()
    {
        return LocalizedText.LocalizedString012();
    }
    public string Text26()
    {
        return LocalizedText.LocalizedString013();
    }
    public string Text27()
    {
        return LocalizedText.LocalizedString020();
    }
    public string Text28()
    {
        return LocalizedText.LocalizedString018();
    }
    public string Text29()
    {
        return LocalizedText.LocalizedString011();
    }
    public string Text30()
    {
        return LocalizedText.LocalizedString019();
    }
    public string Text31()
    {
        return LocalizedText.LocalizedString022();
    }
    public string Text32()
    {
        return LocalizedText.LocalizedString014();
    }
    public string Text33()
    {
        return LocalizedText.LocalizedString015();
    }
    public string Text34()
    {
        return LocalizedText.LocalizedString016();
    }
    public string Text35()
    {
        return LocalizedText.LocalizedString017();
    }
    public string Text36()
    {
        return LocalizedText.LocalizedString021();
    }
    public string Text37()
    {
        return LocalizedText.LocalizedString063();
    }
    public string Text38()
    {
        return LocalizedText.LocalizedString069();
    }
    public string Text39()
    {
        return LocalizedText.LocalizedString068();
    }
    public string Text40()
    {
        return LocalizedText.LocalizedString067();
    }
    public string Text41()
    {
        return LocalizedText.LocalizedString066();
    }
    public string Text42()
    {
        return LocalizedText.LocalizedString065();
    }
    public string Text43()
    {
        return LocalizedText.LocalizedString064();
    }
    public string Text44()
    {
        return LocalizedText.LocalizedString070();
    }
    public string Text45()
    {
        return LocalizedText.LocalizedString054();
    }
    public string Text46()
    {
        return LocalizedText.LocalizedString062();
    }
    public string Text47()
    {
        return LocalizedText.LocalizedString061();
    }
    public string Text48()
    {
        return LocalizedText.LocalizedString055();
    }
    public string Text49()
    {
        return LocalizedText.LocalizedString057();
    }
    public string Text50()
    {
        return LocalizedText.LocalizedString056();
    }
    public string Text51()
    {
        return LocalizedText.LocalizedString058();
    }
    public string Text52()
    {
        return LocalizedText.LocalizedString060();
    }
    public string Text53()
    {
        return LocalizedText.LocalizedString059();
    }
    public string Text54()
    {
        return LocalizedText.LocalizedString046();
    }
    public string Text55()
    {
        return LocalizedText.LocalizedString051();
    }
    public string Text56()
    {
        return LocalizedText.LocalizedString053();
    }
    public string Text57()
    {
        return LocalizedText.LocalizedString052();
    }
    public string Text58()
    {
        return LocalizedText.LocalizedString047();
    }
    public string Text59()
    {
        return LocalizedText.LocalizedString049();
    }
    public string Text60()
    {
        return LocalizedText.LocalizedString048();
    }
    public string Text61()
    {
        return LocalizedText.LocalizedString050();
    }
    public string Text62()
    {
        return LocalizedText.LocalizedString077();
    }
    public string Text63()
    {
        return LocalizedText.LocalizedString086();
    }
    public string Text64()
    {
        return LocalizedText.LocalizedString082();
    }
    public string Text65()
    {
        return LocalizedText.LocalizedString001();
    }
    public string Text66()
    {
        return LocalizedText.LocalizedString075();
    }
    public string Text67()
    {
        return LocalizedText.LocalizedString080();
    }
    public string Text68()
    {
        return LocalizedText.LocalizedString071();
    }
    public string Text69()
    {
        return LocalizedText.LocalizedString078();
    }
    public string Text70()
    {
        return LocalizedText.LocalizedString087();
    }
    public string Text71()
    {
        return LocalizedText.LocalizedString083();
    }
    public string Text72()
    {
        return LocalizedText.LocalizedString002();
    }
    public string Text73()
    {
        return LocalizedText.LocalizedString076();
    }
    public string Text74()
    {
        return LocalizedText.LocalizedString081();
    }
    public string Text75()
    {
        return LocalizedText.LocalizedString072();
    }
    public string Text76()
    {
        return LocalizedText.LocalizedString084();
    }
    public string Text77()
    {
        return LocalizedText.LocalizedString007();
    }
    public string Text78()
    {
        return LocalizedText.LocalizedString009();
    }
    public string Text79()
    {
        return LocalizedText.LocalizedString004();
    }
    public string Text80()
    {
        return LocalizedText.LocalizedString008();
    }
    public string Text81()
    {
        // Reads jsq, which lies outside the pattern of neighbouring members. Check this pairing
        // separately when editing.
        return LocalizedText.LocalizedString088();
    }
    public string Text82()
    {
        return LocalizedText.LocalizedString005();
    }
    public string Text83()
    {
        return LocalizedText.LocalizedString079();
    }
    public string Text84()
    {
        return LocalizedText.LocalizedString085();
    }
    public string Text85()
    {
        return LocalizedText.LocalizedString074();
    }
    public string Text86()
    {
        return LocalizedText.LocalizedString006();
    }
    public string Text87()
    {
        return LocalizedText.LocalizedString003();
    }
    public string Text88()
    {
        return LocalizedText.LocalizedString073();
    }


    #endregion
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
