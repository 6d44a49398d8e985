using System;
using System.Reflection;
using Xunit;

namespace AddonsDuck.Tests
{
    public class RulesTests
    {
        [Fact]
        public void FormatNumShortensThousandsAndMillions()
        {
            using (var form = new AddonsDuck())
            {
                var formatNum = typeof(AddonsDuck).GetMethod("FormatNum", BindingFlags.NonPublic | BindingFlags.Instance);
                Func<decimal, string> format = n => (string)formatNum.Invoke(form, new object[] { n });
                Assert.Equal("1000", format(1000));
                Assert.Equal("1.5K", format(1500));
                Assert.Equal("1000K", format(1000000));
                Assert.Equal("2.3M", format(2345678));
            }
        }

        [Fact]
        public void DateStringFromNowNamesTheSpanInCoarseSteps()
        {
            var now = DateTime.Now;
            Assert.Equal("很久以前", AddonsDuck.DateStringFromNow(now.AddDays(-61)));
            Assert.Equal("1个月前", AddonsDuck.DateStringFromNow(now.AddDays(-31)));
            Assert.Equal("2周前", AddonsDuck.DateStringFromNow(now.AddDays(-15)));
            Assert.Equal("1周前", AddonsDuck.DateStringFromNow(now.AddDays(-8)));
            Assert.Equal("3天前", AddonsDuck.DateStringFromNow(now.AddDays(-3.5)));
            Assert.Equal("5小时前", AddonsDuck.DateStringFromNow(now.AddHours(-5.5)));
            Assert.Equal("7分钟前", AddonsDuck.DateStringFromNow(now.AddMinutes(-7.5)));
            Assert.Equal("30秒前", AddonsDuck.DateStringFromNow(now.AddSeconds(-30.5)));
            Assert.Equal("1秒前", AddonsDuck.DateStringFromNow(now.AddSeconds(5)));
        }
    }
}
