/*
 * PeoData2 carries the same fields as PeoData as plain properties, with no mapping attributes and
 * no change notification. ItemInGroup is an observable list of PeoData labeled by a Key string,
 * with two computed properties for showing a group: HasItems and background, which picks the
 * accent brush for non-empty groups and black for empty ones.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

namespace IxtaDex.Models
{
    public class PeoData2
    {
        /// <summary>
        /// Plain auto-property; unlike PeoData.Id, nothing here marks it as generated or as a key.
        /// </summary>
        public int Id
        {
            get;
            set;
        }
        public byte[] PeoBytes
        {
            get;
            set;
        }
        public string PeoName
        {
            get;
            set;
        }
        public string PeoNums
        {
            get;
            set;
        }
        public string PeoNumLocal
        {
            get;
            set;
        }
        public string PostCode
        {
            get;
            set;
        }
        public string TeleCode
        {
            get;
            set;
        }
        public string FirstWord
        {
            get;
            set;
        }
        public int Wid
        {
            get;
            set;
        }
        public int Heig
        {
            get;
            set;
        }
        public int brWid
        {
            get;
            set;
        }
        public string Vertory
        {
            get;
            set;
        }
        public string Vertory1
        {
            get;
            set;
        }
        public int Opti
        {
            get;
            set;
        }
    }
 

    public class ItemInGroup : ObservableCollection<PeoData>
    {
        /// <summary>
        /// The key is set once from the constructor argument; the setter stays public, so it can be
        /// changed later.
        /// </summary>
        public ItemInGroup(string category)
        {
            Key = category;
        }

        public string Key
        {
            get;
            set;
        }
        public bool HasItems
        {
            get 
            {
               
                // Computed from Count on every read rather than stored.
                return Count > 0; 
            }
        }
        public SolidColorBrush background
        {
            get
            {
                // Both computed properties are read again only when something queries them.
                if (Count > 0)
                {
                    // The cast throws if the resource under that key is not a SolidColorBrush.
                    return (SolidColorBrush)Application.Current.Resources["PhoneAccentBrush"];
                }
                else return new SolidColorBrush(Colors.Black);
            }
        }
    }
}
