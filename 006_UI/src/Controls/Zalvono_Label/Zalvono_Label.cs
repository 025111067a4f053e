/*
 * Zalvono_Label is a Label subclass that adds one IosForceHeight flag, which defaults to true. Its
 * setter raises PropertyChanged only when the value actually changes, so setting the same value
 * again notifies nobody.
 */
using Xamarin.Forms;

namespace GARVETRA.Controls.Zalvono_Label
{
    public class Zalvono_Label : Label
    {
        private bool _iosForceHeight = true;
        public Zalvono_Label()
        {
        }

        /// <summary>
        /// This is a plain CLR property, not a BindableProperty, so XAML can set it but it cannot
        /// be the target of a binding.
        /// </summary>
        public bool IosForceHeight
        {
            get { return _iosForceHeight; }
            set
            {
                if (_iosForceHeight == value)
                    return;

                _iosForceHeight = value;
                OnPropertyChanged(nameof(IosForceHeight));
            }
        }


    }
}
