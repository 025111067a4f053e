/*
 * Holds one selectable language: a display name, the CI value and a flag image. All three are set
 * in the constructor and stay writable afterwards. The try only wraps plain assignments, and its
 * catch logs the message prefixed with the class name.
 */
using System;
using Xamarin.Forms;

namespace GARVETRA.Helpers.Language
{
    public class Language
    {
        const string CONST_ClassName = nameof(Language);
        public Language(string u_Name, string u_CI, ImageSource u_Flag)
        {
            try
            {
                Name = u_Name;
                CI = u_CI;
                Flag = u_Flag;
            }
            catch (Exception e)
            {
                Console.WriteLine($"{CONST_ClassName} - Constructor: {e.Message}.");
            } 
        }

        public string Name { get; set; }
        public string CI { get; set; }
        public ImageSource Flag { get; set; }
    }


}
