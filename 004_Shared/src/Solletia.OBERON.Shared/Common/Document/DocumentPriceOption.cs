/*
 * Wraps the name of a price option, which is set in the constructor and can be changed afterwards
 * through Name.
 */
namespace Solletia.OBERON.Shared.Common.Document
{
    public class DocumentPriceOption
    {
        private string _Name;

        public DocumentPriceOption(string u_Name)
        {
            _Name = u_Name;
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Assigning the name it already has changes nothing.
                if (_Name == value) return;
                _Name = value;
            }
        }
    }
}
