/*
 * Wraps a test object so its Checked flag is read through the PowerBuilder property lookup and
 * written by reflection.
 */
namespace Rational.Test.Ft.Domain.Net.PB 
{
    internal class RadioButtonPBWrapper 
    {
        private object theTestObject;

        public RadioButtonPBWrapper(object testObject) 
        {
            theTestObject = testObject;
        }
        
        public bool Checked 
        {	
            get 
            {
                object obj = PBUtil.GetPowerBuilderPropertyValue(theTestObject,"Checked");
                // False when the property cannot be read.
                return (obj != null) ? (bool)obj : false;
            }
            set 
            {
                // GetProperty gives null when no public Checked property exists, so this line then
                // throws.
                theTestObject.GetType().GetProperty("Checked").SetValue(theTestObject, value, null);
            }
        }


    }
}
