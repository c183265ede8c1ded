using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
internal class LocalizedStrings
{
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal LocalizedStrings()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                resourceMan = new ResourceManager("Class56", typeof(LocalizedStrings).Assembly);
            }
            return resourceMan;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            resourceCulture = value;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText0()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33248), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText1()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33284), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText2()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33344), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText3()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33388), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText4()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33440), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText5()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33508), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText6()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33598), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText7()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33680), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText8()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33754), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText9()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33842), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText10()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33916), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText11()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(33986), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText12()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34070), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText13()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34144), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText14()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34212), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText15()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34300), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText16()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34366), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText17()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34440), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText18()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34534), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText19()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34620), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText20()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34704), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText21()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34790), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText22()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34872), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText23()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(34964), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText24()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35050), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText25()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35142), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText26()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35226), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText27()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35308), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText28()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35386), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText29()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35454), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText30()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35538), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText31()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35636), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText32()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35690), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText33()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35764), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText34()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35832), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText35()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35904), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText36()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(35972), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText37()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36028), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText38()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36090), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText39()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36150), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText40()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36210), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText41()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36280), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText42()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36362), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText43()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36440), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText44()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36512), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText45()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36578), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText46()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36638), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText47()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36702), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText48()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36794), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText49()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36898), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText50()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(36986), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText51()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37076), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText52()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37158), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText53()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37244), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText54()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37342), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText55()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37414), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText56()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37490), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText57()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37582), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText58()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37628), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText59()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37710), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText60()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37788), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText61()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37838), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText62()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37898), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText63()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(37978), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText64()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38054), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText65()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38128), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText66()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38200), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText67()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38284), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText68()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38372), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText69()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38452), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText70()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38512), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText71()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38586), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText72()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38660), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText73()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38742), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText74()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38816), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText75()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38888), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText76()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(38988), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText77()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(39068), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText78()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(39168), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText79()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(39224), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText80()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(39290), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText81()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(39368), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText82()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(39446), resourceCulture);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    internal static string ResourceText83()
    {
        return ResourceManager.GetString(StringTable.StringTable.x18ZyIKtY(39522), resourceCulture);
    }
}
