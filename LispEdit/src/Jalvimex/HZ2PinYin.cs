using System;
using System.Text;

namespace Jalvimex
{
    /// <summary>
    /// Chinese characters to pinyin.
    /// </summary>
    public static class HZ2PinYin
    {
        /// <summary>
        /// The level-1 characters of GB2312 (B0A1 to D7F9) are ordered by pinyin. Each syllable
        /// here is followed by the first of them that it covers; "v" stands for u-umlaut.
        /// </summary>
        private const string Table =
            "a啊ai埃an鞍ang肮ao凹ba芭bai白ban斑bang邦bao苞bei杯ben奔beng崩bi逼bian鞭biao标bie鳖bin彬bing兵bo玻bu捕ca擦"
            + "cai猜can餐cang苍cao操ce厕ceng层cha插chai拆chan搀chang昌chao超che车chen郴cheng撑chi吃chong充chou抽chu初"
            + "chuai揣chuan川chuang疮chui吹chun春chuo戳ci疵cong聪cou凑cu粗cuan蹿cui摧cun村cuo磋da搭dai呆dan耽dang当"
            + "dao刀de德deng蹬di堤dian颠diao碉die跌ding丁diu丢dong东dou兜du督duan端dui堆dun墩duo掇e蛾en恩er而fa发fan藩"
            + "fang坊fei菲fen芬feng丰fo佛fou否fu夫ga噶gai该gan干gang冈gao篙ge哥gei给gen根geng耕gong工gou钩gu辜gua刮"
            + "guai乖guan棺guang光gui瑰gun辊guo锅ha哈hai骸han酣hang夯hao壕he呵hei嘿hen痕heng哼hong轰hou喉hu呼hua花"
            + "huai槐huan欢huang荒hui灰hun荤huo豁ji击jia嘉jian歼jiang僵jiao蕉jie揭jin巾jing荆jiong炯jiu揪ju鞠juan捐"
            + "jue撅jun均ka喀kai开kan刊kang康kao考ke坷ken肯keng坑kong空kou抠ku枯kua夸kuai块kuan宽kuang匡kui亏kun坤kuo括"
            + "la垃lai莱lan蓝lang琅lao捞le勒lei雷leng棱li厘lia俩lian联liang粮liao撩lie列lin琳ling玲liu溜long龙lou楼lu芦"
            + "lv驴luan峦lve掠lun抡luo萝ma妈mai埋man瞒mang芒mao猫me么mei玫men门meng萌mi眯mian棉miao苗mie蔑min民ming明"
            + "miu谬mo摸mou谋mu拇na拿nai氖nan南nang囊nao挠ne呢nei馁nen嫩neng能ni妮nian蔫niang娘niao鸟nie捏nin您ning柠"
            + "niu牛nong脓nu奴nv女nuan暖nve虐nuo挪o哦ou欧pa啪pai拍pan攀pang乓pao抛pei呸pen喷peng砰pi坯pian篇piao飘pie撇"
            + "pin拼ping乒po坡pou剖pu扑qi期qia掐qian牵qiang枪qiao橇qie切qin钦qing青qiong琼qiu秋qu趋quan圈que缺qun裙"
            + "ran然rang瓤rao饶re惹ren壬reng扔ri日rong戎rou揉ru茹ruan软rui蕊run闰ruo若sa撒sai腮san三sang桑sao搔se瑟sen森"
            + "seng僧sha莎shai筛shan珊shang墒shao梢she奢shen砷sheng声shi师shou收shu蔬shua刷shuai摔shuan栓shuang霜"
            + "shui谁shun吮shuo说si斯song松sou搜su苏suan酸sui虽sun孙suo蓑ta塌tai胎tan坍tang汤tao掏te特teng藤ti梯tian天"
            + "tiao挑tie贴ting厅tong通tou偷tu凸tuan湍tui推tun吞tuo拖wa挖wai歪wan豌wang汪wei威wen瘟weng嗡wo挝wu巫xi昔"
            + "xia瞎xian掀xiang相xiao萧xie楔xin薪xing星xiong兄xiu休xu墟xuan轩xue靴xun勋ya压yan焉yang殃yao邀ye椰yi一"
            + "yin茵ying英yo哟yong拥you幽yu迂yuan鸳yue曰yun耘za匝zai栽zan咱zang赃zao遭ze责zei贼zen怎zeng增zha扎zhai摘"
            + "zhan瞻zhang樟zhao招zhe遮zhen珍zheng蒸zhi芝zhong中zhou舟zhu珠zhua抓zhuai拽zhuan专zhuang桩zhui椎zhun谆"
            + "zhuo捉zi兹zong鬃zou邹zu租zuan钻zui嘴zun尊zuo昨";

        private static readonly Encoding gb2312 = Encoding.GetEncoding(936);
        private static readonly int[] codes;
        private static readonly string[] syllables;

        static HZ2PinYin()
        {
            int count = 0;
            foreach (char c in Table)
                if (c >= 0x80) count++;
            codes = new int[count];
            syllables = new string[count];
            int start = 0;
            count = 0;
            for (int i = 0; i < Table.Length; i++)
            {
                if (Table[i] < 0x80) continue;
                syllables[count] = char.ToUpper(Table[start]) + Table.Substring(start + 1, i - start - 1);
                codes[count++] = GetCode(Table[i]);
                start = i + 1;
            }
        }

        /// <summary>
        /// Replaces each level-1 GB2312 character of text with its syllable, first letter upper
        /// case and without tone ("中文" gives "ZhongWen"). Any other character stays as it is.
        /// </summary>
        public static string Convert(string text)
        {
            StringBuilder builder = new StringBuilder(text.Length * 4);
            foreach (char c in text)
            {
                int code = GetCode(c);
                if (code < codes[0] || code > 0xD7F9)
                {
                    builder.Append(c);
                    continue;
                }
                int index = Array.BinarySearch(codes, code);
                builder.Append(syllables[index < 0 ? ~index - 1 : index]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// The GB2312 code of a character (high byte first), or -1 when it has no two-byte code.
        /// </summary>
        private static int GetCode(char c)
        {
            if (c < 0x80) return -1;
            byte[] bytes = gb2312.GetBytes(c.ToString());
            return bytes.Length == 2 ? bytes[0] << 8 | bytes[1] : -1;
        }
    }
}
