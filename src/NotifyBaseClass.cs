/*
 * Base for bound data objects. It raises PropertyChanged for a named property and exposes a Busy
 * flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace IxtaDex
{
    public class NotifyBaseClass : INotifyPropertyChanged
    {
        // INotifyPropertyChanged接口实现
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        bool busy = false;
        public bool Busy
        {
            set
            {
                // Equal values are ignored, so setting Busy to its current value raises nothing.
                if (busy != value)
                {
                    busy = value;
                    this.NotifyPropertyChanged(p => p.Busy); // 替换成匿名属性的写法
                }
            }
            get
            {
                return busy;
            }
        }
    }
}
