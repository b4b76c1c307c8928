using SmDictionary = System.Collections.Generic.Dictionary<Color2, string>;

/// <summary>
/// Maps colour names to colours and back; built once in the static constructor.
/// </summary>
internal static class ColorNames
{
    #region Fields
    private static readonly System.Collections.Generic.IDictionary<string, Color2> namesToColors;

    private static readonly System.Collections.Generic.IDictionary<Color2, string> colorsToNames;
    #endregion

    #region Constructors and Destructors
    static ColorNames()
    {
        // Every name is added with Add, so a repeated name would throw and stop the type from
        // loading.
        namesToColors = DictionaryFactory.Create<Color2>();
        colorsToNames = new SmDictionary();
        namesToColors.Clear();
        namesToColors.Add(StringTable.Lookup(-823318952), Color2.hon);
        namesToColors.Add(StringTable.Lookup(-823318968), Color2.hoo);
        namesToColors.Add(StringTable.Lookup(-823318923), Color2.hoq);
        namesToColors.Add(StringTable.Lookup(-823318940), Color2.hor);
        namesToColors.Add(StringTable.Lookup(-823319016), Color2.hos);
        namesToColors.Add(StringTable.Lookup(-823319028), Color2.hot);
        namesToColors.Add(StringTable.Lookup(-823271328), Color2.hou);
        namesToColors.Add(StringTable.Lookup(-823319037), Color2.hov);
        namesToColors.Add(StringTable.Lookup(-823318994), Color2.how);
        namesToColors.Add(StringTable.Lookup(-823319005), Color2.hox);
        namesToColors.Add(StringTable.Lookup(-823318830), Color2.hoy);
        namesToColors.Add(StringTable.Lookup(-823318842), Color2.hoz);
        namesToColors.Add(StringTable.Lookup(-823318794), Color2.hpa);
        namesToColors.Add(StringTable.Lookup(-823318810), Color2.hpb);
        namesToColors.Add(StringTable.Lookup(-823318895), Color2.hpc);
        namesToColors.Add(StringTable.Lookup(-823318911), Color2.hpd);
        namesToColors.Add(StringTable.Lookup(-823318859), Color2.hpe);
        namesToColors.Add(StringTable.Lookup(-823318880), Color2.hpf);
        namesToColors.Add(StringTable.Lookup(-823318703), Color2.hpg);
        namesToColors.Add(StringTable.Lookup(-823318713), Color2.hph);
        namesToColors.Add(StringTable.Lookup(-823318664), Color2.hpz);
        namesToColors.Add(StringTable.Lookup(-823318679), Color2.hqa);
        namesToColors.Add(StringTable.Lookup(-823318757), Color2.hqb);
        namesToColors.Add(StringTable.Lookup(-823318775), Color2.hpi);
        namesToColors.Add(StringTable.Lookup(-823318722), Color2.hpj);
        namesToColors.Add(StringTable.Lookup(-823318737), Color2.hpk);
        namesToColors.Add(StringTable.Lookup(-823318565), Color2.hpl);
        namesToColors.Add(StringTable.Lookup(-823318584), Color2.hpm);
        namesToColors.Add(StringTable.Lookup(-823318536), Color2.hpn);
        namesToColors.Add(StringTable.Lookup(-823318552), Color2.hpo);
        namesToColors.Add(StringTable.Lookup(-823318630), Color2.hpp);
        namesToColors.Add(StringTable.Lookup(-823318655), Color2.hpq);
        namesToColors.Add(StringTable.Lookup(-823318608), Color2.hpr);
        namesToColors.Add(StringTable.Lookup(-823318621), Color2.hps);
        namesToColors.Add(StringTable.Lookup(-823319471), Color2.hpt);
        namesToColors.Add(StringTable.Lookup(-823319488), Color2.hpu);
        namesToColors.Add(StringTable.Lookup(-823319443), Color2.hpv);
        namesToColors.Add(StringTable.Lookup(-823319527), Color2.hpw);
        namesToColors.Add(StringTable.Lookup(-823319547), Color2.hpx);
        namesToColors.Add(StringTable.Lookup(-823319503), Color2.hpy);
        namesToColors.Add(StringTable.Lookup(-823319520), Color2.hqc);
        namesToColors.Add(StringTable.Lookup(-823319341), Color2.hqd);
        namesToColors.Add(StringTable.Lookup(-823319357), Color2.hqe);
        namesToColors.Add(StringTable.Lookup(-823319315), Color2.hqf);
        namesToColors.Add(StringTable.Lookup(-823319393), Color2.hqh);
        namesToColors.Add(StringTable.Lookup(-823319409), Color2.hqi);
        namesToColors.Add(StringTable.Lookup(-823319362), Color2.hqj);
        namesToColors.Add(StringTable.Lookup(-823319373), Color2.hqn);
        namesToColors.Add(StringTable.Lookup(-823319389), Color2.hqk);
        namesToColors.Add(StringTable.Lookup(-823319212), Color2.hql);
        namesToColors.Add(StringTable.Lookup(-823319224), Color2.hqm);
        namesToColors.Add(StringTable.Lookup(-823319174), Color2.hqo);
        namesToColors.Add(StringTable.Lookup(-823319189), Color2.hqp);
        namesToColors.Add(StringTable.Lookup(-823319271), Color2.hqq);
        namesToColors.Add(StringTable.Lookup(-823319287), Color2.hqr);
        namesToColors.Add(StringTable.Lookup(-823319236), Color2.hqs);
        namesToColors.Add(StringTable.Lookup(-823319248), Color2.hqt);
        namesToColors.Add(StringTable.Lookup(-823319260), Color2.hqu);
        namesToColors.Add(StringTable.Lookup(-823319083), Color2.hqv);
        namesToColors.Add(StringTable.Lookup(-823319103), Color2.hqw);
        namesToColors.Add(StringTable.Lookup(-823319055), Color2.hqx);
        namesToColors.Add(StringTable.Lookup(-823319070), Color2.hrl);
        namesToColors.Add(StringTable.Lookup(-823319145), Color2.hrm);
        namesToColors.Add(StringTable.Lookup(-823319161), Color2.hrn);
        namesToColors.Add(StringTable.Lookup(-823319109), Color2.hqy);
        namesToColors.Add(StringTable.Lookup(-823319125), Color2.hqz);
        namesToColors.Add(StringTable.Lookup(-823317926), Color2.hra);
        namesToColors.Add(StringTable.Lookup(-823317942), Color2.hrb);
        namesToColors.Add(StringTable.Lookup(-823317905), Color2.hrc);
        namesToColors.Add(StringTable.Lookup(-823317985), Color2.hrd);
        namesToColors.Add(StringTable.Lookup(-823318002), Color2.hre);
        namesToColors.Add(StringTable.Lookup(-823317954), Color2.hrf);
        namesToColors.Add(StringTable.Lookup(-823317976), Color2.hrg);
        namesToColors.Add(StringTable.Lookup(-823317804), Color2.hrh);
        namesToColors.Add(StringTable.Lookup(-823317823), Color2.hri);
        namesToColors.Add(StringTable.Lookup(-823317780), Color2.hrj);
        namesToColors.Add(StringTable.Lookup(-823317861), Color2.hrk);
        namesToColors.Add(StringTable.Lookup(-823317883), Color2.hro);
        namesToColors.Add(StringTable.Lookup(-823317829), Color2.hrp);
        namesToColors.Add(StringTable.Lookup(-823317842), Color2.hrq);
        namesToColors.Add(StringTable.Lookup(-823317670), Color2.hrr);
        namesToColors.Add(StringTable.Lookup(-823317688), Color2.hrs);
        namesToColors.Add(StringTable.Lookup(-823317640), Color2.hrt);
        namesToColors.Add(StringTable.Lookup(-823317656), Color2.hru);
        namesToColors.Add(StringTable.Lookup(-823317734), Color2.hrv);
        namesToColors.Add(StringTable.Lookup(-823317753), Color2.hrw);
        namesToColors.Add(StringTable.Lookup(-823317710), Color2.hrx);
        namesToColors.Add(StringTable.Lookup(-823317537), Color2.hry);
        namesToColors.Add(StringTable.Lookup(-823317560), Color2.hrz);
        namesToColors.Add(StringTable.Lookup(-823317515), Color2.hsa);
        namesToColors.Add(StringTable.Lookup(-823317531), Color2.hsb);
        namesToColors.Add(StringTable.Lookup(-823317611), Color2.hsc);
        namesToColors.Add(StringTable.Lookup(-823317622), Color2.hsd);
        namesToColors.Add(StringTable.Lookup(-823317580), Color2.hse);
        namesToColors.Add(StringTable.Lookup(-823317591), Color2.hsf);
        namesToColors.Add(StringTable.Lookup(-823318433), Color2.hsg);
        namesToColors.Add(StringTable.Lookup(-823318445), Color2.hsh);
        namesToColors.Add(StringTable.Lookup(-823318461), Color2.hsi);
        namesToColors.Add(StringTable.Lookup(-823318410), Color2.hsj);
        namesToColors.Add(StringTable.Lookup(-823318426), Color2.hsk);
        namesToColors.Add(StringTable.Lookup(-823318507), Color2.hsl);
        namesToColors.Add(StringTable.Lookup(-823318527), Color2.hsm);
        namesToColors.Add(StringTable.Lookup(-823318479), Color2.hsn);
        namesToColors.Add(StringTable.Lookup(-823318307), Color2.hso);
        namesToColors.Add(StringTable.Lookup(-823318327), Color2.hsp);
        namesToColors.Add(StringTable.Lookup(-823318280), Color2.hsq);
        namesToColors.Add(StringTable.Lookup(-823318296), Color2.hsr);
        namesToColors.Add(StringTable.Lookup(-823318371), Color2.hss);
        namesToColors.Add(StringTable.Lookup(-823318378), Color2.hst);
        namesToColors.Add(StringTable.Lookup(-823318389), Color2.hsu);
        namesToColors.Add(StringTable.Lookup(-823318342), Color2.hsv);
        namesToColors.Add(StringTable.Lookup(-823318359), Color2.hsw);
        namesToColors.Add(StringTable.Lookup(-823318365), Color2.hsx);
        namesToColors.Add(StringTable.Lookup(-823318189), Color2.hsy);
        namesToColors.Add(StringTable.Lookup(-823318205), Color2.hsz);
        namesToColors.Add(StringTable.Lookup(-823318163), Color2.hta);
        namesToColors.Add(StringTable.Lookup(-823318176), Color2.htb);
        namesToColors.Add(StringTable.Lookup(-823318253), Color2.htc);
        namesToColors.Add(StringTable.Lookup(-823318272), Color2.htd);
        namesToColors.Add(StringTable.Lookup(-823318223), Color2.hte);
        namesToColors.Add(StringTable.Lookup(-823318236), Color2.htf);
        namesToColors.Add(StringTable.Lookup(-823318053), Color2.htg);
        namesToColors.Add(StringTable.Lookup(-823318071), Color2.hth);
        namesToColors.Add(StringTable.Lookup(-823318023), Color2.hti);
        namesToColors.Add(StringTable.Lookup(-823318039), Color2.htj);
        namesToColors.Add(StringTable.Lookup(-823318046), Color2.htk);
        namesToColors.Add(StringTable.Lookup(-823318132), Color2.htl);
        namesToColors.Add(StringTable.Lookup(-823318084), Color2.htm);
        namesToColors.Add(StringTable.Lookup(-823318090), Color2.htn);
        namesToColors.Add(StringTable.Lookup(-823318101), Color2.hto);
        namesToColors.Add(StringTable.Lookup(-823316903), Color2.htp);
        namesToColors.Add(StringTable.Lookup(-823316916), Color2.htq);
        namesToColors.Add(StringTable.Lookup(-823316868), Color2.htr);
        namesToColors.Add(StringTable.Lookup(-823316877), Color2.hts);
        namesToColors.Add(StringTable.Lookup(-823316889), Color2.htt);
        namesToColors.Add(StringTable.Lookup(-823316965), Color2.htu);
        namesToColors.Add(StringTable.Lookup(-823316982), Color2.htv);
        namesToColors.Add(StringTable.Lookup(-823316935), Color2.htw);
        // The reverse map is filled from the forward one; two names sharing one colour would make
        // Add throw here.
        foreach (System.Collections.Generic.KeyValuePair<string, Color2> keyValuePair in namesToColors)
        {
            colorsToNames.Add(keyValuePair.Value, keyValuePair.Key);
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Two names are first replaced by other names; an unknown name gives the default colour
    /// instead of throwing.
    /// </summary>
    public static Color2 ParseColor(string name)
    {
        if (ImageStreamHelper.NamesMatch(name, StringTable.Lookup(-823316949)))
        {
            name = StringTable.Lookup(-823316772);
        } else if (ImageStreamHelper.NamesMatch(name, StringTable.Lookup(-823316783)))
        {
            name = StringTable.Lookup(-823316793);
        }
        return BitHelper.csm<string, Color2>(namesToColors, name, Color2.hty);
    }
    #endregion
}
