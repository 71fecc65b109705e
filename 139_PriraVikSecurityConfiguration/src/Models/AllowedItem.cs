/*
 * A selectable key/value entry that raises a change notification through baseObject whenever its
 * key, value or selection flag is set, so bound views can show and toggle it.
 */
namespace PriraVik.Security.Configuration.Models
{
    public class AllowedItem : baseObject
    {
            private string _Value;
            private bool _IsSelected;
            private string _key;

            public string Key {
                get {return _key;}
                set { _key = value; OnPropertyChanged("Key"); }
            }

            public bool IsSelected { 
                get { return _IsSelected; }
                set { _IsSelected = value; OnPropertyChanged("IsSelected"); }
            }

            public string Value
            {
                get { return _Value; }
                set { _Value = value; OnPropertyChanged("Value"); }
            }

            /// <summary>
            /// All arguments are optional, with empty strings and unselected as defaults; going
            /// through the setters raises one notification per property.
            /// </summary>
            public AllowedItem(string value="",string key="",bool isSelected=false)
            {
                Value = value;
                Key = key;
                IsSelected = isSelected;
            }
        }
}
