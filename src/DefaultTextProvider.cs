/*
 * Implements ITextProvider for de by routing each of the 88 TextNN members to one static
 * LocalizedText accessor. The constructor first switches LocalizedText to the de culture, so
 * creating a provider changes shared state, and Culture.ApplyCulture creates one on every switch
 * to de or to an unsupported name. The routing is a fixed permutation: each of LocalizedString001
 * to LocalizedString088 is used by exactly one TextNN, in an order unrelated to the numbering.
 */
#region DefaultTextProvider

/// <summary>
/// Holds no fields of its own. Every member calls LocalizedText when it is invoked rather than
/// caching strings at construction, so two instances behave the same.
/// </summary>
internal sealed class DefaultTextProvider : ITextProvider
{
    /// <summary>
    /// Runs on each construction and resets LocalizedText to de, even if its culture was changed
    /// after the previous provider was created.
    /// </summary>
    public DefaultTextProvider()
    {
        LocalizedText.SetCulture(new System.Globalization.CultureInfo("de"));
    }

    /// <summary>
    /// Text01 to Text23 map onto LocalizedString024 to LocalizedString046 in shuffled order: Text01
    /// reads 024, Text02 reads 034 and Text11 reads 033.
    /// </summary>
    public string Text01()
    {
        return LocalizedText.LocalizedString024();
    }

    public string Text02()
    {
        return LocalizedText.LocalizedString034();
    }

    public string Text03()
    {
        return LocalizedText.LocalizedString036();
    }

    public string Text04()
    {
        return LocalizedText.LocalizedString038();
    }

    public string Text05()
    {
        return LocalizedText.LocalizedString037();
    }

    public string Text06()
    {
        return LocalizedText.LocalizedString042();
    }

    public string Text07()
    {
        return LocalizedText.LocalizedString043();
    }

    public string Text08()
    {
        return LocalizedText.LocalizedString044();
    }

    public string Text09()
    {
        return LocalizedText.LocalizedString046();
    }

    public string Text10()
    {
        return LocalizedText.LocalizedString040();
    }

    public string Text11()
    {
        return LocalizedText.LocalizedString033();
    }

    public string Text12()
    {
        return LocalizedText.LocalizedString039();
    }

    public string Text13()
    {
        return LocalizedText.LocalizedString025();
    }

    public string Text14()
    {
        return LocalizedText.LocalizedString045();
    }

    public string Text15()
    {
        return LocalizedText.LocalizedString030();
    }

    public string Text16()
    {
        return LocalizedText.LocalizedString032();
    }

    public string Text17()
    {
        return LocalizedText.LocalizedString031();
    }

    public string Text18()
    {
        return LocalizedText.LocalizedString029();
    }

    public string Text19()
    {
        return LocalizedText.LocalizedString028();
    }

    public string Text20()
    {
        return LocalizedText.LocalizedString027();
    }

    public string Text21()
    {
        return LocalizedText.LocalizedString026();
    }

    public string Text22()
    {
        return LocalizedText.LocalizedString035();
    }

    public string Text23()
    {
        return LocalizedText.LocalizedString041();
    }

    /// <summary>
    /// Text24 to Text36 cover LocalizedString011 to LocalizedString023, again out of order; for
    /// example Text29 reads 012 and Text36 reads 022.
    /// </summary>
    public string Text24()
    {
        return LocalizedText.LocalizedString011();
    }

    public string Text25()
    {
        return LocalizedText.LocalizedString013();
    }

    public string Text26()
    {
        return LocalizedText.LocalizedString014();
    }

    public string Text27()
    {
        return LocalizedText.LocalizedString021();
    }

    public string Text28()
    {
        return LocalizedText.LocalizedString019();
    }

    public string Text29()
    {
        return LocalizedText.LocalizedString012();
    }

    public string Text30()
    {
        return LocalizedText.LocalizedString020();
    }

    public string Text31()
    {
        return LocalizedText.LocalizedString023();
    }

    public string Text32()
    {
        return LocalizedText.LocalizedString015();
    }

    public string Text33()
    {
        return LocalizedText.LocalizedString016();
    }

    public string Text34()
    {
        return LocalizedText.LocalizedString017();
    }

    public string Text35()
    {
        return LocalizedText.LocalizedString018();
    }

    public string Text36()
    {
        return LocalizedText.LocalizedString022();
    }

    /// <summary>
    /// Text37 to Text44 use LocalizedString064 to LocalizedString071; Text38 to Text43 step
    /// downward from 070 to 065.
    /// </summary>
    public string Text37()
    {
        return LocalizedText.LocalizedString064();
    }

    public string Text38()
    {
        return LocalizedText.LocalizedString070();
    }

    public string Text39()
    {
        return LocalizedText.LocalizedString069();
    }

    public string Text40()
    {
        return LocalizedText.LocalizedString068();
    }

    public string Text41()
    {
        return LocalizedText.LocalizedString067();
    }

    public string Text42()
    {
        return LocalizedText.LocalizedString066();
    }

    public string Text43()
    {
        return LocalizedText.LocalizedString065();
    }

    public string Text44()
    {
        return LocalizedText.LocalizedString071();
    }

    /// <summary>
    /// Text45 to Text53 use LocalizedString055 to LocalizedString063; Text46 and Text47 take the
    /// top two, 063 and 062.
    /// </summary>
    public string Text45()
    {
        return LocalizedText.LocalizedString055();
    }

    public string Text46()
    {
        return LocalizedText.LocalizedString063();
    }

    public string Text47()
    {
        return LocalizedText.LocalizedString062();
    }

    public string Text48()
    {
        return LocalizedText.LocalizedString056();
    }

    public string Text49()
    {
        return LocalizedText.LocalizedString058();
    }

    public string Text50()
    {
        return LocalizedText.LocalizedString057();
    }

    public string Text51()
    {
        return LocalizedText.LocalizedString059();
    }

    public string Text52()
    {
        return LocalizedText.LocalizedString061();
    }

    public string Text53()
    {
        return LocalizedText.LocalizedString060();
    }

    /// <summary>
    /// Text54 to Text61 use LocalizedString047 to LocalizedString054, the range between the first
    /// block's 046 and the previous block's 055.
    /// </summary>
    public string Text54()
    {
        return LocalizedText.LocalizedString047();
    }

    public string Text55()
    {
        return LocalizedText.LocalizedString052();
    }

    public string Text56()
    {
        return LocalizedText.LocalizedString054();
    }

    public string Text57()
    {
        return LocalizedText.LocalizedString053();
    }

    public string Text58()
    {
        return LocalizedText.LocalizedString048();
    }

    public string Text59()
    {
        return LocalizedText.LocalizedString050();
    }

    public string Text60()
    {
        return LocalizedText.LocalizedString049();
    }

    public string Text61()
    {
        return LocalizedText.LocalizedString051();
    }

    /// <summary>
    /// Text62 to Text88 mix the two remaining ranges, LocalizedString072 to 088 and
    /// LocalizedString001 to 010; for example Text65 reads 002 and Text81 reads 001.
    /// </summary>
    public string Text62()
    {
        return LocalizedText.LocalizedString078();
    }

    public string Text63()
    {
        return LocalizedText.LocalizedString087();
    }

    public string Text64()
    {
        return LocalizedText.LocalizedString083();
    }

    public string Text65()
    {
        return LocalizedText.LocalizedString002();
    }

    public string Text66()
    {
        return LocalizedText.LocalizedString076();
    }

    public string Text67()
    {
        return LocalizedText.LocalizedString081();
    }

    public string Text68()
    {
        return LocalizedText.LocalizedString072();
    }

    public string Text69()
    {
        return LocalizedText.LocalizedString079();
    }

    public string Text70()
    {
        return LocalizedText.LocalizedString088();
    }

    public string Text71()
    {
        return LocalizedText.LocalizedString084();
    }

    public string Text72()
    {
        return LocalizedText.LocalizedString003();
    }

    public string Text73()
    {
        return LocalizedText.LocalizedString077();
    }

    public string Text74()
    {
        return LocalizedText.LocalizedString082();
    }

    public string Text75()
    {
        return LocalizedText.LocalizedString073();
    }

    public string Text76()
    {
        return LocalizedText.LocalizedString085();
    }

    public string Text77()
    {
        return LocalizedText.LocalizedString008();
    }

    public string Text78()
    {
        return LocalizedText.LocalizedString010();
    }

    public string Text79()
    {
        return LocalizedText.LocalizedString005();
    }

    public string Text80()
    {
        return LocalizedText.LocalizedString009();
    }

    public string Text81()
    {
        return LocalizedText.LocalizedString001();
    }

    public string Text82()
    {
        return LocalizedText.LocalizedString006();
    }

    public string Text83()
    {
        return LocalizedText.LocalizedString080();
    }

    public string Text84()
    {
        return LocalizedText.LocalizedString086();
    }

    public string Text85()
    {
        return LocalizedText.LocalizedString075();
    }

    public string Text86()
    {
        return LocalizedText.LocalizedString007();
    }

    public string Text87()
    {
        return LocalizedText.LocalizedString004();
    }

    public string Text88()
    {
        // With this last mapping the 88 members and 88 accessors pair off with none repeated.
        // Pointing any member at an accessor already used above would leave one LocalizedString
        // that this provider never reaches.
        return LocalizedText.LocalizedString074();
    }
}

#endregion
