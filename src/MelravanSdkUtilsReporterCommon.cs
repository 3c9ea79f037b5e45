using UnityEngine;

/// <summary>
/// Static helpers that turn each analytics event into a flat JSON object and pass it, with its
/// action name, to MelravanSdkUtils.Report. Every string argument goes between quotes exactly as
/// given, so it must already be valid inside a JSON string. Numbers are written in their default
/// ToString form, without quotes.
/// </summary>
public class MelravanSdkUtilsReporterCommon : MonoBehaviour 
{
    /// <summary>
    /// 游戏初始化完成上报事件
    /// 必须! 必须! 必须! 
    /// 该上报事件用于后台计算初始化用户
    /// 
    /// initid  初始化ID *必填
    /// initname  初始化名称 *必填
    /// network 初始化时使用的网络环境(建议本地预存储网络变化情况，初始化造成失败或者耗时较长时可以考虑使用)
    /// initresult 初始化结果( 0 成功 1 失败 ) *必填
    /// initerror 初始化错误码 如果失败取sdk返回的错误信息 ,失败/没返回错误信息 ：填 "0"  *必填
    /// </summary>
    public static void melravan_game_init(int initid, string initname, int initresult,string network = "未知", string initerror = "0")
    {
        // The action string equals the method name. If the method is renamed, the action string
        // stays as it is.
        string action = "melravan_game_init";
        // Keys come out in a different order from the parameters. For example, (1, "boot", 0)
        // gives {"initid":1,"initname":"boot","initresult":0,"initerror":"0","network":"未知"}.
        string json = "{" + @"""initid"":" + initid + @",""initname"":""" + initname +
            @""",""initresult"":" + initresult + @",""initerror"":""" + initerror +
            @""",""network"":""" + network + @"""" +
            "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 登陆事件
    /// 
    /// username 玩家账户 传入渠道的账号ID 用于后台玩家统计
    /// logintype 登陆时的方式  非必填(默认填写："静默登陆")
    /// joinguild 登录时是否在公会(int类型传入 0：否,1：是)
    /// guildid 公会名ID(用于统计用户加入哪些公会记录)
    /// </summary>
    public static void melravan_game_login(
        string username = "",
        string logintype = "静默登陆",
        int joinguild = 0,
        string guildid = "")
    {
        string action = "melravan_game_login";
        // With only a username, the defaults fill the rest. ("u1") gives
        // {"username":"u1","logintype":"静默登陆","joinguild":0,"guildid":""}.
        string json = "{" + @"""username"":""" + username + @""",""logintype"":""" + logintype +
            @""",""joinguild"":" + joinguild + @",""guildid"":""" + guildid + @"""" +
            "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 下线事件
    /// 
    /// 需要传入玩家当前的在线时间 如果不传入 将从玩家本次登陆到退出的时间间隔计算
    /// 不会影响登陆事件
    /// 
    /// username 玩家账户 传入渠道的账号ID 用于后台玩家统计
    /// onlinetime 玩家此次游戏时长 单位秒
    /// joinguild 退出时是否在公会(int类型传入 0：否,1：是)
    /// guildid 公会名ID(用于统计用户退出哪些公会记录)
    /// </summary>
    public static void melravan_game_logout(
         string username = "",
         int joinguild = 0,
         string guildid = "",
         long onlinetime = 0)
    {
        string action = "melravan_game_logout";
        // onlinetime is a long written unquoted. When it is omitted, 0 is sent as is, because this
        // method computes no duration itself.
        string json = "{" + @"""username"":""" + username + @""",""onlinetime"":" + onlinetime +
            @",""joinguild"":" + joinguild + @",""guildid"":""" + guildid + @"""" +
            "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 新手引导事件
    /// 
    /// guideid 新手引导ID 注:这个guideid必须与之后一次升级请求中guide中传递的一致
    /// guidedesc 新手引导描述 如果是在完成不用上传 传入空 ""
    /// </summary>
    public static void melravan_game_guide(int guideid, string guidedesc)
    {
        string action = "melravan_game_guide";
        // An empty guidedesc still sends the key, as "guidedesc":"".
        string json = "{" + @"""guideid"":" + guideid + @",""guidedesc"":""" + guidedesc +
             @"""" + "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 升级事件
    /// 
    /// aflevel 升级目标等级 *必填
    /// beflevel 升级前等级 *必填
    /// costtime 升级耗时 单位（分钟）
    /// </summary>
    public static void melravan_game_levelup(int aflevel, int beflevel, int costtime = 0)
    {
        string action = "melravan_game_levelup";
        // All three values are unquoted ints. (5, 4) gives
        // {"aflevel":5,"beflevel":4,"costtime":0}.
        string json = "{" + @"""aflevel"":" + aflevel + @",""beflevel"":" + beflevel + @",""costtime"":" +
            costtime + "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 货币流失
    /// 
    /// moneytype  货币类型 正式货币（填 1）/活动货币(填 2) *必填
    /// moneyid 货币ID
    /// moneyname 货币名 *必填
    /// addorreduce 增减因素 0增加,1减少 *必填
    /// mchange 货币增减量 *必填
    /// moneyleft 货币剩余量 *必填
    /// reason 产出消耗原因(只能上传给出的接口) *必填
    /// subreason 产出消耗原因子任务
    /// </summary>
    public static void melravan_game_moneyflow(
        int moneytype,
        int addorreduce,
        int mchange,
        int moneyleft,
        string reason,
        int moneyid = 0,
        string moneyname = "货币名",
        string subreason = "原因")
    {
        string action = "melravan_game_moneyflow";
        // The JSON puts moneyid and moneyname right after moneytype, not in parameter order.
        // Omitted optional values are sent as their defaults, not left out.
        string json = "{" + @"""moneytype"":" + moneytype + @",""moneyid"":" + moneyid +
            @",""moneyname"":""" + moneyname + @""",""addorreduce"":" + addorreduce + @",""mchange"":" +
            mchange + @",""moneyleft"":" + moneyleft + @",""reason"":""" + reason + @""",""subreason"":""" + subreason +
                 @"""" + "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 物品流失
    /// 
    /// itemtype 道具类型 道具（填 1）/资源(填 2) *必填
    /// itemid 物品ID *必填
    /// itemname 物品名 *必填
    /// addorreduce 增减因素 0增加,1减少 *必填
    /// ichange 物品增减 *必填
    /// itemleft 物品剩余 *必填
    /// reason 产出消耗原因(只能上传给出的接口) *必填
    /// subreason 产出消耗原因(只能上传给出的接口) *必填
    /// moneytype 货币类型 正式货币（填 1）/活动货币(填 2)
    /// mchange 货币增减量
    /// isbind 是否绑定 0表示未绑定,1表示绑定
    /// </summary>
    public static void melravan_game_itemflow(
        int itemtype,
        int itemid,
        string itemname,
        int addorreduce,
        int ichange,
        int itemleft,
        string reason,
        string subreason = "原因",
        int moneytype = 0,
        int mchange = 0,
        int isbind = 0)
    {
        string action = "melravan_game_itemflow";
        // moneytype and mchange default to 0, and that 0 is sent. isbind is passed through
        // unchecked, so only 0 or 1 should be used.
        string json = "{" + @"""itemtype"":" + itemtype + @",""itemid"":" + itemid +
            @",""itemname"":""" + itemname + @""",""addorreduce"":" + addorreduce + @",""ichange"":" +
            ichange + @",""itemleft"":" + itemleft + @",""reason"":""" + reason + @""",""subreason"":""" +
            subreason + @""",""moneytype"":" + moneytype + @",""mchange"":" + mchange + @",""isbind"":" +
            isbind + "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 广告请求
    /// 
    /// ad_type 广告类型
    /// </summary>
    public static void melravan_game_request(string ad_type = "")
    {
        string action = "melravan_game_request";
        // Only the two literal ad type strings produce an event. Any other value, including the
        // default "", sends nothing. rit_id is taken from the group id that matches the type.
        if(ad_type == "激励视频")
        {
            string json = "{" + @"""ad_type"":""" + ad_type + @""",""rit_id"":""" + MelravanSdkUtils.RewardGroupId +
                       @"""" + "}";
            MelravanSdkUtils.Report(action, json);
        }
        else if(ad_type == "插屏视频")
        {
            string json = "{" + @"""ad_type"":""" + ad_type + @""",""rit_id"":""" + MelravanSdkUtils.FullScreenGroupId +
             @"""" + "}";
            MelravanSdkUtils.Report(action, json);
        }
    }

    /// <summary>
    /// 广告结果
    /// 
    /// ad_type 广告类型
    /// ad_code 广告结果
    /// </summary>
    public static void melravan_game_send(string ad_type = "", string ad_code = "2000")
    {
        string action = "melravan_game_send";
        if (ad_type == "激励视频")
        {
            // "2000" is the only code treated as success. Any other string, including "", is sent
            // as given with result 失败.
            if (ad_code == "2000")
            {
                string json = "{" + @"""ad_type"":""" + ad_type + @""",""rit_id"":""" + MelravanSdkUtils.RewardGroupId +
                @""",""ad_code"":""" + ad_code + @""",""result"":""" + "成功" +
                @"""" + "}";
                MelravanSdkUtils.Report(action, json);
            }
            else
            {

                string json = "{" + @"""ad_type"":""" + ad_type + @""",""rit_id"":""" + MelravanSdkUtils.RewardGroupId +
                @""",""ad_code"":""" + ad_code + @""",""result"":""" + "失败" +
                @"""" + "}";
                MelravanSdkUtils.Report(action, json);
            }
        }
        else if(ad_type == "插屏视频")
        {
            // The full-screen branch follows the same rule as the reward branch, but uses
            // FullScreenGroupId.
            if (ad_code == "2000")
            {
                string json = "{" + @"""ad_type"":""" + ad_type + @""",""rit_id"":""" + MelravanSdkUtils.FullScreenGroupId +
                      @""",""ad_code"":""" + ad_code + @""",""result"":""" + "成功" +
            @"""" + "}";
                MelravanSdkUtils.Report(action, json);
            }
            else
            {
                string json = "{" + @"""ad_type"":""" + ad_type + @""",""rit_id"":""" + MelravanSdkUtils.FullScreenGroupId +
                @""",""ad_code"":""" + ad_code + @""",""result"":""" + "失败" +
                @"""" + "}";
                MelravanSdkUtils.Report(action, json);
            }
        }
    }

    /// <summary>
    /// 广告曝光
    /// 
    /// ad_type 广告类型
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称
    /// </summary>
    public static void melravan_game_button_show(string ad_type = "", string ad_position = "", string ad_position_type = "")
    {
        string action = "melravan_game_button_show";
        if (ad_type == "激励视频")
        {
            // ad_position is sent as ad_position_type + "_" + ad_position, and the
            // ad_position_type key carries ad_position. For example, ("激励视频", "shop", "double")
            // sends "ad_position":"double_shop","ad_position_type":"shop".
            string json = "{" + @"""ad_type"":""" + ad_type + @""",""ad_position"":""" + ad_position_type + "_" + ad_position +
                @""",""ad_position_type"":""" + ad_position + @""",""rit_id"":""" + MelravanSdkUtils.RewardGroupId +
                @"""" + "}";
            MelravanSdkUtils.Report(action, json);
        }
        else if (ad_type == "插屏视频")
        {
            string json = "{" + @"""ad_type"":""" + ad_type + @""",""ad_position"":""" + ad_position_type + "_" + ad_position +
                @""",""ad_position_type"":""" + ad_position + @""",""rit_id"":""" + MelravanSdkUtils.FullScreenGroupId +
                @"""" + "}";
            MelravanSdkUtils.Report(action, json);
        }
    }

    /// <summary>
    /// 激励广告曝光
    /// 
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称
    /// </summary>
    public static void melravan_game_button_show_reward(string ad_position = "", string ad_position_type = "")
    {
        // The wrapper fixes ad_type to the exact literal, so callers cannot mistype it and lose
        // the event.
        melravan_game_button_show("激励视频", ad_position, ad_position_type);
    }

    /// <summary>
    /// 插屏广告曝光
    /// 
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称
    /// </summary>
    public static void melravan_game_button_show_fullscreen(string ad_position = "", string ad_position_type = "")
    {
        melravan_game_button_show("插屏视频", ad_position, ad_position_type);
    }

    /// <summary>
    /// 广告按钮点击
    /// 
    /// ad_type 广告类型
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称 
    /// </summary>
    public static void melravan_game_button_click(string ad_type = "", string ad_position = "", string ad_position_type = "")
    {
        string action = "melravan_game_button_click";
        if (ad_type == "激励视频")
        {
            // The key layout is the same as in melravan_game_button_show. Only the action name
            // differs.
            string json = "{" + @"""ad_type"":""" + ad_type + @""",""ad_position"":""" + ad_position_type + "_" + ad_position +
                @""",""ad_position_type"":""" + ad_position + @""",""rit_id"":""" + MelravanSdkUtils.RewardGroupId +
                @"""" + "}";
            MelravanSdkUtils.Report(action, json);
        }
        else if (ad_type == "插屏视频")
        {
            string json = "{" + @"""ad_type"":""" + ad_type + @""",""ad_position"":""" + ad_position_type + "_" + ad_position +
                 @""",""ad_position_type"":""" + ad_position + @""",""rit_id"":""" + MelravanSdkUtils.FullScreenGroupId +
                 @"""" + "}";
            MelravanSdkUtils.Report(action, json);
        }
    }

    /// <summary>
    /// 激励广告按钮点击
    /// 
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称 
    /// </summary>
    public static void melravan_game_button_click_reward(string ad_position = "", string ad_position_type = "")
    {
        melravan_game_button_click("激励视频", ad_position, ad_position_type);
    }

    /// <summary>
    /// 插屏广告按钮点击
    /// 
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称 
    /// </summary>
    public static void melravan_game_button_click_fullscreen(string ad_position = "", string ad_position_type = "")
    {
        melravan_game_button_click("插屏视频", ad_position, ad_position_type);
    }

    /// <summary>
    /// 广告展示
    /// 
    /// ad_type 广告类型
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称 
    /// rit_scene 场景值，根据投放需求确定是否有场景值上报
    /// rit_scene_describe  场景值样式描述
    /// </summary>
    public static void melravan_game_show(string ad_type = "", string ad_position = "", string ad_position_type = "",string rit_scene = "0", string rit_scene_describe = "0")
    {
        string action = "melravan_game_show";
        if (ad_type == "激励视频")
        {
            // The position keys are built as in melravan_game_button_show. rit_scene is sent as
            // given, with "0" by default.
            string json = "{" + @"""ad_type"":""" + ad_type + @""",""ad_position"":""" + ad_position_type + "_" + ad_position +
                @""",""ad_position_type"":""" + ad_position + @""",""rit_id"":""" + MelravanSdkUtils.RewardGroupId +
                @""",""rit_scene"":""" + rit_scene + @""",""rit_scene_describe"":""" + ad_position_type + "_" + ad_position + @""""+ "}";
            MelravanSdkUtils.Report(action, json);
        }
        else if (ad_type == "插屏视频")
        {
            string json = "{" + @"""ad_type"":""" + ad_type + @""",""ad_position"":""" + ad_position_type + "_" + ad_position +
                @""",""ad_position_type"":""" + ad_position + @""",""rit_id"":""" + MelravanSdkUtils.FullScreenGroupId +
                @""",""rit_scene"":""" + rit_scene + @""",""rit_scene_describe"":""" + ad_position_type + "_" + ad_position + @""""+ "}";
            MelravanSdkUtils.Report(action, json);
        }
    }

    /// <summary>
    /// 激励广告展示
    /// 
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称 
    /// rit_scene 场景值，根据投放需求确定是否有场景值上报
    /// rit_scene_describe  场景值样式描述
    /// </summary>
    public static void melravan_game_show_reward(string ad_position = "", string ad_position_type = "", string rit_scene = "0", string rit_scene_describe = "0")
    {
        melravan_game_show("激励视频", ad_position, ad_position_type, rit_scene, rit_scene_describe);
    }

    /// <summary>
    /// 插屏广告展示
    /// 
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称 
    /// rit_scene 场景值，根据投放需求确定是否有场景值上报
    /// rit_scene_describe  场景值样式描述
    /// </summary>
    public static void melravan_game_show_fullscreen(string ad_position = "", string ad_position_type = "", string rit_scene = "0", string rit_scene_describe = "0")
    {
        melravan_game_show("插屏视频", ad_position, ad_position_type, rit_scene, rit_scene_describe);
    }

    /// <summary>
    /// 广告结束
    /// 
    /// ad_type 广告类型
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称 
    /// isJump 激励广告：广告结束前跳转，插屏广告 : 点击跳过
    /// isReward isJump==false时采用该结果 ：激励广告：广告结束后奖励 ，插屏广告 : 广告结束
    /// </summary>
    public static void melravan_game_show_end(string ad_type = "", string ad_position = "", string ad_position_type = "",bool isJump = false, bool isReward = false)
    {
        string action = "melravan_game_show_end";
        if (ad_type == "激励视频")
        {
            // isJump takes precedence. If it is true, isReward is ignored and the result is
            // 跳转链接成功.
            if (isJump)
            {
                string json = "{" + @"""ad_type"":""" + ad_type + @""",""ad_position"":""" + ad_position_type + "_" + ad_position +
                @""",""ad_position_type"":""" + ad_position + @""",""rit_id"":""" + MelravanSdkUtils.RewardGroupId +
                @""",""result"":""" + "跳转链接成功" +
                @"""" + "}";
                MelravanSdkUtils.Report(action, json);
            }
            else
            {
                if (isReward)
                {
                    string json = "{" + @"""ad_type"":""" + ad_type + @""",""ad_position"":""" + ad_position_type + "_" + ad_position +
                    @""",""ad_position_type"":""" + ad_position + @""",""rit_id"":""" + MelravanSdkUtils.RewardGroupId +
                    @""",""result"":""" + "成功" +
                    @"""" + "}";
                    MelravanSdkUtils.Report(action, json);
                }
                else
                {
                    string json = "{" + @"""ad_type"":""" + ad_type + @""",""ad_position"":""" + ad_position_type + "_" + ad_position +
                    @""",""ad_position_type"":""" + ad_position + @""",""rit_id"":""" + MelravanSdkUtils.RewardGroupId +
                    @""",""result"":""" + "失败" +
                    @"""" + "}";
                    MelravanSdkUtils.Report(action, json);
                }
            }
        }
        else if (ad_type == "插屏视频")
        {
            // For full-screen ads, a jump is reported as 跳过. Otherwise the result comes from
            // isReward.
            if (isJump)
            {
                string json = "{" + @"""ad_type"":""" + ad_type + @""",""ad_position"":""" + ad_position_type + "_" + ad_position +
                @""",""ad_position_type"":""" + ad_position + @""",""rit_id"":""" + MelravanSdkUtils.FullScreenGroupId +
                @""",""result"":""" + "跳过" +
                @"""" + "}";
                MelravanSdkUtils.Report(action, json);
            }
            else
            {
                string json = "{" + @"""ad_type"":""" + ad_type + @""",""ad_position"":""" + ad_position_type + "_" + ad_position +
                @""",""ad_position_type"":""" + ad_position + @""",""rit_id"":""" + MelravanSdkUtils.FullScreenGroupId +
                @""",""result"":""" + (isReward ? "成功" : "失败") +
                @"""" + "}";
                MelravanSdkUtils.Report(action, json);
            }
        }
    }

    /// <summary>
    /// 激励广告结束
    /// 
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称 
    /// isJump 激励广告：广告结束前跳转，插屏广告 : 点击跳过
    /// isReward isJump==false时采用该结果 ：激励广告：广告结束后奖励 ，插屏广告 : 广告结束
    /// </summary>
    public static void melravan_game_show_end_reward(string ad_position = "", string ad_position_type = "", bool isJump = false, bool isReward = false)
    {
        melravan_game_show_end("激励视频", ad_position, ad_position_type,isJump,isReward);
    }

    /// <summary>
    /// 插屏广告结束
    /// 
    /// ad_position 广告位名，建议填写功能名称，如果不填广告位名，可以 与广告类型一致。
    /// ad_position_type 广告位类型，建议填写功能或者广告样式名称 
    /// isJump 激励广告：广告结束前跳转，插屏广告 : 点击跳过
    /// isReward isJump==false时采用该结果 ：激励广告：广告结束后奖励 ，插屏广告 : 广告结束
    /// </summary>
    public static void melravan_game_show_end_fullscreen(string ad_position = "", string ad_position_type = "", bool isJump = false, bool isReward = false)
    {
        melravan_game_show_end("插屏视频", ad_position, ad_position_type, isJump, isReward);
    }

    /// <summary>
    /// 任务事件
    /// 非必填
    /// 上传任务开始结束的任意一个事件
    /// taskid 任务ID 非必填
    /// taskname 任务名 *必填
    /// tasklevel 任务等级 非必填
    /// taskmaxchapter 当前任务最大章节 非必填 任务填 1，主线任务：当前任务的章节，完成前上传完成前状态，完成后上传完成后状态
    /// tasktype 任务类别  非必填
    /// taskdesc 任务描述  非必填
    /// taskresult 任务结果 0 成功 1 失败 2开始 *必填
    /// </summary>
    public static void melravan_game_task(
        string taskid,
        string taskname,
        int taskresult, 
        int tasklevel = 0,
        int taskmaxchapter = 0,
        string tasktype = "日常任务",
        string taskdesc = "任务描述")
    {
        string action = "melravan_game_task";
        // taskid and the text fields are quoted. taskresult (0, 1, 2), tasklevel and
        // taskmaxchapter are unquoted ints.
        string json = "{" + @"""taskid"":""" + taskid + @""",""taskname"":""" + taskname +
            @""",""taskresult"":" + taskresult + @",""tasklevel"":" + tasklevel + @",""taskmaxchapter"":" +
            taskmaxchapter + @",""tasktype"":""" + tasktype + @""",""taskdesc"":""" + taskdesc + @"""" +
                 "}";
        MelravanSdkUtils.Report(action, json);
    }


    /// <summary>
    /// 活动事件
    /// 非必填
    /// 上传活动开始结束的任意一个事件
    /// actid 活动ID  非必填
    /// activitytype 活动类型  非必填
    /// actname 活动名称 *必填
    /// actdesc 活动描述  非必填
    /// actreward 活动奖励  非必填
    /// actresult 活动结果 0成功 1失败 2开启 *必填
    /// starttime 开始时间戳(毫秒单位) 非必填
    /// endtime 活动结束时间戳(毫秒单位) 非必填
    /// </summary>
    public static void melravan_game_activity(
        string actid, 
        string actname,
        int actresult,
        string activitytype = "日常活动",
        string actdesc = "活动描述",
        string actreward = "奖励内容",
        long starttime = 0,
        long endtime = 0)
    {
        string action = "melravan_game_activity";
        // actid is quoted even when it is numeric. starttime and endtime are millisecond
        // timestamps, and 0 is sent when they are not known.
        string json = "{" + @"""actid"":""" + actid + @""",""actname"":""" + actname + @""",""actresult"":" + actresult +
                @",""activitytype"":""" + activitytype + @""",""actdesc"":""" + actdesc + @""",""actreward"":""" + actreward +
                @""",""starttime"":" + starttime + @",""endtime"":" + endtime + "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 解锁事件
    /// 非必须
    /// 次日留存
    /// 
    /// unlockname 解锁玩法名称 必填
    /// unlockid 解锁玩法ID 非必填
    /// unlocktype 解锁类型 非必填
    /// </summary>
    public static void melravan_game_unlock(
        string unlockname,
        string unlockid = "0",
        string unlocktype = "无")
    {
        string action = "melravan_game_unlock";
        // All three values are quoted strings, including the default unlockid "0".
        string json = "{" + @"""unlockname"":""" + unlockname + @""",""unlockid"":""" +
             unlockid + @""",""unlocktype"":""" + unlocktype + @"""" + "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 排行榜事件
    /// 非必填
    /// 次日留存
    /// 
    /// ranktype 排行栏类型 *必填
    /// rank 排行名次 *必填
    /// point 排行分数 *必填
    /// allpoint 排行分数 *必填
    /// rankid 排行榜ID
    /// befrank 上个排名
    /// befpoint 上个分数
    /// </summary>
    public static void melravan_game_rank(
        string ranktype,
        int rank,
        int point,
        int allpoint,
        int rankid = 0,
        int befrank = 0,
        int befpoint = 0)
    {
        string action = "melravan_game_rank";
        // Every field except ranktype is an unquoted int. Omitted optional values are sent as 0.
        string json = "{" + @"""ranktype"":""" + ranktype + @""",""rank"":" + rank + @",""point"":" + point +
            @",""allpoint"":" + allpoint + @",""rankid"":" + rankid + @",""befrank"":" + befrank +
            @",""befpoint"":" + befpoint + "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 公会社交事件上报
    /// 非必填
    /// 
    /// guildid 公会ID  必填
    /// guildname 公会名 必填
    /// guildlevel 公会等级 非必填
    /// guildrank 公会排名 非必填
    /// membergrade 成员身份 ( 会长 / 副会长 / 成员 ) 必填
    /// guildresult 公会行动结果 0 加入 1 创建 2 离开 3 解散 *必填
    /// </summary>
    public static void melravan_game_guild(
        string guildid,
        string guildname,
        string membergrade,
        int guildresult,
        int guildlevel = 0,
        int guildrank = 0)
    {
        string action = "melravan_game_guild";
        // guildid is quoted. guildresult (0 to 3), guildlevel and guildrank are unquoted ints.
        string json = "{" + @"""guildid"":""" + guildid + @""",""guildname"":""" + guildname + @""",""membergrade"":""" + membergrade +
            @""",""guildresult"":" + guildresult + @",""guildlevel"":" + guildlevel + @",""guildrank"":" + guildrank + "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 社交互动事件
    /// 非必填
    /// 
    /// snstype 社交互动类型 ( 赠送 , 申请 , 偷取 , 踢下线... 自定义互动类型 )*必填
    /// recnum 接收方人数 *必填
    /// count 社交互动数量 *必填
    /// </summary>
    public static void melravan_game_sns(
        string snstype,
        int recnum,
        int count,
        string snssubtype = "")
    {
        string action = "melravan_game_sns";
        // snssubtype is always present in the JSON, as "" when it is omitted.
        string json = "{" + @"""snstype"":""" + snstype + @""",""recnum"":" + recnum + @",""count"":" + count +
                    @",""snssubtype"":""" + snssubtype + @"""" + "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 玩家分享事件
    /// 非必填
    /// 
    /// sharetype 分享类型 (微信分享 , 微博分享 , QQ分享) 非必填
    /// sharefocus 分享焦点 "分享/邀请" 必填
    /// shareresult 分享结果（0 成功 1 失败） 必填
    /// shareid 分享的场景或活动Id 非必填
    /// shareidentify 分享识别token(点击回执 token 或 openid 上报，没有就填空字符) 必填
    /// </summary>
    public static void melravan_game_share(
        string sharetype,
        string sharefocus,
        int shareresult,
        string shareidentify,        
        string shareid = "")
    {
        string action = "melravan_game_share";
        // shareidentify has no default, so callers must pass "" when there is no token. That gives
        // "shareidentify":"".
        string json = "{" + @"""sharetype"":""" + sharetype + @""",""sharefocus"":""" + sharefocus + @""",""shareresult"":" +
        shareresult + @",""shareidentify"":""" + shareidentify + @""",""shareid"":""" + shareid + @""""+ "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 玩家点击按钮行为事件
    /// 非必填
    /// 
    /// buttonname  按钮名字 *必填
    /// buttontype 按钮类型 非必填
    /// buttonid 按钮id 非必填
    /// buttonresult 按钮结果 0 成功 1 失败 *必填
    /// </summary>
    public static void melravan_game_buttonclick(
        string buttonname,
        int buttonresult,
        string buttontype = "",
        string buttonid = "")
    {
        string action = "melravan_game_buttonclick";
        // buttonresult is an unquoted int. buttontype and buttonid go out as "" when they are
        // omitted.
        string json = "{" + @"""buttonname"":""" + buttonname + @""",""buttonresult"":" + buttonresult + @",""buttontype"":""" +
             buttontype + @""",""buttonid"":""" + buttonid + @"""" + "}";
        MelravanSdkUtils.Report(action, json);
    }

    /// <summary>
    /// 战斗结果上报
    /// 非必填
    /// 
    /// battletype 战斗类型 *必须
    /// battle 战斗触发事件
    /// battlecancel 战斗取消事件
    /// battlefinish 战斗正常结束
    /// mapchapter 地图章节
    /// mapid 地图ID
    /// submapid 地图子类Id
    /// battleresult 战斗结果（0success1fail2draw3cancel）*必填
    /// passed 0：未通过1：通过
    /// costtime 战斗时长
    /// star 三星战斗中，取得星星数
    /// deathtimes 死亡次数
    /// </summary>
    public static void melravan_game_battlemap(
        string battletype,
        int mapchapter,
        int mapid,
        int battleresult,
        string submapid = "0",
        int passed =  0,
        int costtime = 0,
        int star = 0,
        int deathtimes = 0)
    {
        string action = "melravan_game_battlemap";
        // submapid is a quoted string, while mapid and mapchapter are unquoted ints. battleresult
        // expects 0 to 3.
        string json = "{" + @"""battletype"":""" + battletype + @""",""mapchapter"":" + mapchapter + @",""mapid"":" +
            mapid + @",""submapid"":""" + submapid + @""",""battleresult"":" + battleresult + @",""passed"":" + passed +
            @",""costtime"":" + costtime + @",""star"":" + star + @",""deathtimes"":" + deathtimes + "}";
        MelravanSdkUtils.Report(action, json);
    }
}
