/*
 * Keeps an estimate of the current server time and offers static helpers that turn Unix-epoch
 * seconds into local dates and formatted spans. Init registers OnServerTime for the server-time
 * event; that handler stores the server seconds with a local clock sample and then asks a Lua
 * script for season info. GetServerTime, IsSameDay(ulong) and GetServerDateTime add the local
 * seconds elapsed since that sample, so they rely on OnServerTime having run first.
 */
using System;
using UnityEngine;
using System.Globalization;
using sanguoprotocol;

public class UT_TimeSystem : Singleton<UT_TimeSystem> {
    public const int DAY_SECOND = 24 * 3600;    // 一天的秒数

    /// <summary>
    /// Server seconds since the Unix epoch from the last time event, paired with m_kNowTimeBase,
    /// the local clock reading taken at that moment.
    /// </summary>
    private ulong m_uiServerTime = 0;
    private DateTime m_kNowTimeBase;
    
    public void Init()
    {
        MessageDispatcher.Instance().RegeditEventFunc(GameMessageType.EGameEvent_ServerTime, OnServerTime);
    }

    public static DateTime CTimeToDate(ulong CTime)
    {
        // Seconds times 10,000,000 gives 100-nanosecond ticks after the Unix epoch. The
        // unspecified-kind result is treated as UTC and converted to local time, so the
        // comparisons and formatting below use local calendar values.
        TimeSpan time = TimeSpan.FromTicks((long)(CTime * 10000000));        
        DateTime sTart = new DateTime(1970, 1, 1);
        DateTime retTime = sTart.Add(time);
        return TimeZone.CurrentTimeZone.ToLocalTime(retTime);
    }

    public static bool IsSameDay(ulong t1, ulong t2)
    {
        DateTime dt1 = CTimeToDate(t1);
        DateTime dt2 = CTimeToDate(t2);
        return dt1.Year == dt2.Year && dt1.Month == dt2.Month && dt1.Day == dt2.Day;
    }

    public bool IsSameDay(ulong t1)
    {
        DateTime dt1 = CTimeToDate(t1);
        DateTime dt2 = CTimeToDate(GetServerTime());
        return dt1.Year == dt2.Year && dt1.Month == dt2.Month && dt1.Day == dt2.Day;
    }

    public static string FormatTime(ulong t, string format)
    {
        DateTime dt1 = CTimeToDate(t);
        return dt1.ToString(format);
    }

    public static double GetTimeSpanFromNon(DateTime kTime)
    {        
        TimeSpan ts = DateTime.Now.Subtract(kTime);
        return ts.TotalSeconds;
    }

    // 把秒转换为00:00:00格式时间字符串
    public static string GetFormatTime(ulong uiSpan)
    {
        // For 3725, this gives 5 seconds, 62 % 60 = 2 minutes and (3725 - 2) / 3600 = 1 hour,
        // printed as 01:02:05. D2 pads but does not cut, so 100 hours prints as 100.
        ulong uiSeconds = uiSpan % 60;
        ulong uiMin = ((uiSpan - uiSeconds) / 60) % 60;
        ulong uiHour = (uiSpan - uiMin) / 3600;

        return string.Format("{0:D2}:{1:D2}:{2:D2}", uiHour, uiMin, uiSeconds);
    }

    //把秒转换为天數（不足一天不計）
    public static ulong GetTimeDay(ulong uiSpan)
    {        
        ulong uiDay = uiSpan / (3600 * 24);       
        return uiDay;
    }

    // 把秒转换为00:00格式时间字符串
    public static string GetFormatTimeByMin(ulong uiSpan)
    {
        ulong uiSeconds = uiSpan % 60;
        ulong uiMin     = ((uiSpan - uiSeconds) / 60) % 60;    

        return string.Format("{0:D2}:{1:D2}", uiMin, uiSeconds);
    }

    // Server Event
    void OnServerTime()
    {
        GameEvent gameEvent = PlayerData.Instance().GetGameEvent();
        // The first 64-bit parameter of the current game event is taken as server time. The local
        // clock is sampled right away so later reads can add the elapsed seconds.
        m_uiServerTime = (ulong)gameEvent.int64param[0];
        m_kNowTimeBase = DateTime.Now;

        // The script call happens only after the time is stored; if loading fails, an error is
        // logged and nothing else is done.
        ScriptAdapter script = Singleton<ScriptMgr>.Instance().RegisterFile("Lua/", "SYSTopCompetitor.lua");
        if (script == null)
        {
            Debug.LogError("Fail to bootstrap!");
            return;
        }
        script.CallMethod("RequestGetSeasonInfo", this);
    }

    public ulong GetServerTime()
    {
        // Elapsed local seconds, truncated to whole seconds, are added to the stored server time.
        ulong uiTimeSpan = (ulong)GetTimeSpanFromNon(m_kNowTimeBase);
        return m_uiServerTime + uiTimeSpan;
    }
    public ulong GetPassSeconds()
    {
        
        return (ulong)GetTimeSpanFromNon(m_kNowTimeBase);
    }

    public int GetServerTimeSpan(ulong kTime)
    {
        ulong uiSeconds = GetServerTime() - kTime;        
        int iTime = (int)uiSeconds;
        return iTime;
    }

    public System.DateTime GetTimeFromString(string strTime)
    {        
        // Expects year, month, day, hour, minute and second separated by '|'. ParseExact throws
        // FormatException on any mismatch.
        return System.DateTime.ParseExact(strTime, "yyyy|MM|dd|HH|mm|ss", System.Globalization.CultureInfo.CurrentCulture);        
    }

    public string DateDiff(DateTime DateTime1, DateTime DateTime2,bool showHour = true)
    {
        string dateDiff = string.Empty; 
        TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
        TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
        TimeSpan ts = ts1.Subtract(ts2).Duration();

        //这个时间还没有到开始时间期间
        if (DateTime1 > DateTime2)
        {
            dateDiff = "00:00";
              return dateDiff; 
        }

        //是否显示小时当日
        if (showHour)
        {
            string strHour;
            // Days are folded into hours, so 1 day 2 h 3 min 4 s prints as 26:03:04.
            int hour = ts.Days * 24 + ts.Hours;
            strHour =string.Empty + hour;
            if (strHour.Length < 2)
            {
                strHour = "0" + strHour;
            }

            string strMiu;
            int miu = ts.Minutes;
            strMiu= string.Empty + miu;
            if (strMiu.Length < 2)
            {
                strMiu = "0" + strMiu;
            }

            string strS;
            int s = ts.Seconds;
            strS= string.Empty + s;
            if (strS.Length < 2)
            {
                strS = "0" + strS;
            }

            dateDiff = dateDiff + string.Empty + strHour + ":" + strMiu + ":" + strS;
        }
        else
        {
            int Hour = (ts.Days * 24 + ts.Hours);
            // All whole hours fold into minutes, so the same span prints as 1563:04.
            int Minutes = ts.Minutes + Hour*60;
            int Seconds = ts.Seconds;

            string strMiu;
            strMiu = string.Empty + Minutes;
            if (strMiu.Length < 2)
            {
                strMiu = "0" + strMiu;
            }

            string strS;
            strS = string.Empty + Seconds;
            if (strS.Length < 2)
            {
                strS = "0" + strS;
            }

            dateDiff = dateDiff + string.Empty + strMiu + ":" + strS;
        }
        return dateDiff;
    }

    public string FormatCountdown(int secondsLeft, bool showSeconds)
    {
        if(secondsLeft < 0)
        {
            secondsLeft = 0;
        }
        int dayLeft = secondsLeft/(24 * 3600);
        int hourLeft = (secondsLeft%(24*3600))/3600;
        int minuteLeft = (secondsLeft%3600)/60;
        int secondLeft = secondsLeft%60;

        // Only the largest non-zero unit is shown: 90000 s gives the day text with 1, and 3700 s
        // the hour text with 1. Without showSeconds, a remainder under a minute shows as one
        // minute, and zero gives an empty string.
        if(dayLeft > 0)
        {
            return string.Format(ConstString.UT_TIME_LEFT_DAY, dayLeft);
        }
        else if(hourLeft > 0)
        {
            return string.Format(ConstString.UT_TIME_LEFT_HOUR, hourLeft);
        }
        else if(minuteLeft > 0)
        {
            return string.Format(ConstString.UT_TIME_LEFT_MINUTE, minuteLeft);
        }
        else if(secondLeft > 0)
        {
            if (showSeconds)
            {
                return string.Format(ConstString.UT_TIME_LEFT_SECOND, secondLeft);
            }
            else
            {
                return string.Format(ConstString.UT_TIME_LEFT_MINUTE, 1);
            }
        }

        return string.Empty;

    }

    public DateTime GetServerDateTime()
    {
        DateTime dt = DateTime.MinValue;
        dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1)).AddSeconds(GetServerTime());
        return dt;
    }

    public ETimeZone GetLocalTimeZone()
    {
        ETimeZone timeZone = ETimeZone.ETZ_Default;
        TimeSpan ts = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
        // Hours keeps only the whole-hour part of the offset, so UTC+5:30 counts as 5. Offsets
        // from -2 to +8 map to ETZ_Europe and all others to ETZ_Unit.
        int hour = ts.Hours;
        if (hour >= -2 && hour <= 8)
        { 
            timeZone = ETimeZone.ETZ_Europe;
        }
        else
        {
            timeZone = ETimeZone.ETZ_Unit;
        }
        return timeZone;
    }
    

}
