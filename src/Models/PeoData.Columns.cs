/*
 * Maps PeoData to a LINQ to SQL table, with each column also registered as a dependency property
 * so UI bindings see value changes. Each property's getter and setter go through GetValue and
 * SetValue, so the stored value lives in the dependency system rather than in a field. PeoBytes is
 * the exception: a plain auto-property that is persisted but raises no change notification. Id is
 * the generated primary key, filled in by the database when a new row is inserted.
 */
using System.Data.Linq.Mapping;
using System.Windows;

namespace IxtaDex.Models
{
    [Table]
     public partial class PeoData : DependencyObject
    {
       
         /// <summary>
         /// The registered name "Id" matches the CLR property name, as every registration here
         /// does; the property system identifies each property by that name and owner type.
         /// </summary>
         public static readonly DependencyProperty IdProperty =
            DependencyProperty.Register("Id", typeof(int), typeof(PeoData), null);
         /// <summary>
         /// IsDbGenerated means the database assigns this value on insert, so a new object's Id
         /// should not be relied on before changes are submitted.
         /// </summary>
         [Column(IsPrimaryKey = true, IsDbGenerated = true)]
         public int Id
         {
             // Reading or writing through GetValue and SetValue is tied to the thread that created
             // the object, so these properties are meant to be touched on the UI thread.
             get { return (int)GetValue(IdProperty); }
             set { SetValue(IdProperty, value); }
         }

         /// <summary>
         /// Unlike the other columns, this one has no backing dependency property, so setting it
         /// does not update anything bound to it.
         /// </summary>
         [Column]
         public byte[] PeoBytes
         {
             get;
             set;
         }

         /// <summary>
         /// String columns like this one are nullable in the mapping, since the property type is a
         /// reference type.
         /// </summary>
         public static readonly DependencyProperty PeoNameProperty =
            DependencyProperty.Register("PeoName", typeof(string), typeof(PeoData), null);
         [Column]
         public string PeoName
         {
             get { return (string)GetValue(PeoNameProperty); }
             set { SetValue(PeoNameProperty, value); }
         }

         public static readonly DependencyProperty PeoNumsProperty =
            DependencyProperty.Register("PeoNums", typeof(string), typeof(PeoData), null);
         [Column]
         public string PeoNums
         {
             get { return (string)GetValue(PeoNumsProperty); }
             set { SetValue(PeoNumsProperty, value); }
         }

         public static readonly DependencyProperty PeoNumLocalProperty =
           DependencyProperty.Register("PeoNumLocal", typeof(string), typeof(PeoData), null);
         [Column]
         public string PeoNumLocal
         {
             get { return (string)GetValue(PeoNumLocalProperty); }
             set { SetValue(PeoNumLocalProperty, value); }
         }

         public static readonly DependencyProperty PostCodeProperty =
           DependencyProperty.Register("PostCode", typeof(string), typeof(PeoData), null);
         [Column]
         public string PostCode
         {
             get { return (string)GetValue(PostCodeProperty); }
             set { SetValue(PostCodeProperty, value); }
         }

         public static readonly DependencyProperty TeleCodeProperty =
           DependencyProperty.Register("TeleCode", typeof(string), typeof(PeoData), null);
         [Column]
         public string TeleCode
         {
             get { return (string)GetValue(TeleCodeProperty); }
             set { SetValue(TeleCodeProperty, value); }
         }

         public static readonly DependencyProperty FirstWordProperty =
           DependencyProperty.Register("FirstWord", typeof(string), typeof(PeoData), null);
         /// <summary>
         /// Holds a one-string value alongside the name; nothing in this class sets it from
         /// PeoName, so it must be assigned by the caller.
         /// </summary>
         [Column]
         public string FirstWord
         {
             get { return (string)GetValue(FirstWordProperty); }
             set { SetValue(FirstWordProperty, value); }
         }

         /// <summary>
         /// Wid, Heig and brWid are non-nullable int columns, so the database column must not hold
         /// nulls for rows loaded into this type.
         /// </summary>
         public static readonly DependencyProperty WidProperty =
          DependencyProperty.Register("Wid", typeof(int), typeof(PeoData), null);
         [Column]
         public int Wid
         {
             get { return (int)GetValue(WidProperty); }
             set { SetValue(WidProperty, value); }
         }

         public static readonly DependencyProperty HeigProperty =
         DependencyProperty.Register("Heig", typeof(int), typeof(PeoData), null);
         [Column]
         public int Heig
         {
             get { return (int)GetValue(HeigProperty); }
             set { SetValue(HeigProperty, value); }
         }

         /// <summary>
         /// The registered name "brWid" keeps the lowercase start of the property name, which
         /// bindings must use exactly.
         /// </summary>
         public static readonly DependencyProperty brWidProperty =
        DependencyProperty.Register("brWid", typeof(int), typeof(PeoData), null);
         [Column]
         public int brWid
         {
             get { return (int)GetValue(brWidProperty); }
             set { SetValue(brWidProperty, value); }
         }

         public static readonly DependencyProperty VertoryProperty =
           DependencyProperty.Register("Vertory", typeof(string), typeof(PeoData), null);
         [Column]
         public string Vertory
         {
             get { return (string)GetValue(VertoryProperty); }
             set { SetValue(VertoryProperty, value); }
         }

         /// <summary>
         /// Vertory and Vertory1 are separate columns with separate dependency properties; changing
         /// one does not affect the other.
         /// </summary>
         public static readonly DependencyProperty Vertory1Property =
           DependencyProperty.Register("Vertory1", typeof(string), typeof(PeoData), null);
         [Column]
         public string Vertory1
         {
             get { return (string)GetValue(Vertory1Property); }
             set { SetValue(Vertory1Property, value); }
         }

         public static readonly DependencyProperty OptiProperty =
           DependencyProperty.Register("Opti", typeof(int), typeof(PeoData), null);
         /// <summary>
         /// The last mapped column; any new column needs both a registered property and a Column
         /// attribute to be both bindable and persisted.
         /// </summary>
         [Column]
         public int Opti
         {
             get { return (int)GetValue(OptiProperty); }
             set { SetValue(OptiProperty, value); }
         }
    }
}
