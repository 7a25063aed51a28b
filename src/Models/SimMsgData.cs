/*
 * Static helpers that open phone tasks (call, SMS, save contact, email) and play a bundled sound.
 * Static lists, an entity object and a byte array give pages shared app-wide state. Each task
 * method builds its launcher from the given value and shows it at once.
 */
using System.Collections.Generic;
using Microsoft.Phone.Tasks;
using System.IO;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace IxtaDex.Models
{
    public class SimMsgData
    {
        #region 变量
        //xml解析所存的列表
        public static List<PeoData> list = new List<PeoData>();
        //实体对象
        public static PeoData pData = new PeoData();
        //历史记录列表
        public static ObservableCollection<HostoryTable> historyList = new ObservableCollection<HostoryTable>();
        //解析头文件IP
        public static ObservableCollection<object> ipList = new ObservableCollection<object>();

        //发送头文件字节流
        public static byte[] peoBytes;
        #endregion

        #region 调用系统服务

        //拨打电话
        public static void Call(string peoName, string peoNums)
        {
            PhoneCallTask _PhoneCall = new PhoneCallTask()
            {
                DisplayName = peoName,
                PhoneNumber = peoNums
            };
            _PhoneCall.Show();
        }


        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="peoNum">接受者</param>
        public static void Message(string peoNum)
        {
            SmsComposeTask smsTask = new SmsComposeTask()
            {
                To = peoNum
            };
            smsTask.Show();
        }

        /// <summary>
        /// 添加联系人
        /// </summary>
        /// <param name="callNums">号码</param>
        public static void AddContact(string callNums)
        {
            new SaveContactTask()
            {
                MobilePhone = callNums
            }.Show();
        }

        /// <summary>
        /// 邮件发送
        /// </summary>
        public static void ShareApp(string msg)
        {
            EmailComposeTask email = new EmailComposeTask()
            {
                Body = msg
                + "http://www.windowsphone.com/s?appid=THIS_APP_ID"
            };
            email.Show();
        }
        #endregion

        /// <summary>
        /// 播放声音
        /// </summary>
        public static void PlaySound()
        {
            // In a non-XNA app, XNA's FrameworkDispatcher.Update must run before SoundEffect is
            // used, or playback throws.
            Microsoft.Xna.Framework.FrameworkDispatcher.Update();
            SoundEffect se;
            // SoundEffect.FromStream loads the whole wave into memory, so the effect still plays
            // after the stream is disposed.
            using (Stream sr = TitleContainer.OpenStream(@"Sonds\song.wav"))
            {
                se = SoundEffect.FromStream(sr);
            }
            se.Play();

        }
    }
}
