using System;
using System.Web.UI.WebControls;

namespace alvaTro
{
    /// <summary>
    /// Class that converts FontUnit to pixels
    /// </summary>
    public class FontSizeConverter
    {
        /// <summary>
        /// Creates a pixel representation of a FontUnit
        /// </summary>
        /// <param name="unitSize">A FontUnit object to convert</param>
        /// <returns>The pixel representation of the FontUnit</returns>
        public static int ToPixels(FontUnit unitSize)
        {
            // 16 is the fallback for NotSet and for any AsUnit unit type not handled below.
            int scriptFontSize = 16;

            switch (unitSize.Type)
            {
                // Smaller and Larger map to fixed sizes here, not sizes relative to a parent font.
                case FontSize.Smaller:
                case FontSize.Small:
                    scriptFontSize = 13;
                    break;
                case FontSize.Larger:
                case FontSize.Large:
                    scriptFontSize = 18;
                    break;
                case FontSize.XXSmall:
                    scriptFontSize = 9;
                    break;
                case FontSize.XSmall:
                    scriptFontSize = 10;
                    break;
                case FontSize.Medium:
                    scriptFontSize = 16;
                    break;
                case FontSize.XLarge:
                    scriptFontSize = 24;
                    break;
                case FontSize.XXLarge:
                    scriptFontSize = 32;
                    break;
                case FontSize.NotSet:
                case FontSize.AsUnit:

                    // NotSet defaults to the same size as Medium
                    if (unitSize.Type == FontSize.AsUnit)
                    {
                        // Unit types other than the four below keep the 16 fallback.
                        switch (unitSize.Unit.Type)
                        {
                            // No need to convert pixel, we are done
                            case UnitType.Pixel:
                                // Math.Round rounds halves to even, so 12.5px gives 12.
                                scriptFontSize = (int)Math.Round(unitSize.Unit.Value);
                                break;

                            // X point = 1/72 of inch. Screen resolution = 96 dpi. 96/72 = 1.33
                            case UnitType.Point:
                                // For example, 12pt is 12 * 1.33 = 15.96, which gives 16.
                                scriptFontSize = (int)Math.Round(unitSize.Unit.Value * 1.33);
                                break;

                            //default size 16px. Multiple with size percentage 
                            case UnitType.Percentage:
                                // For example, 150% is 150 * 16 / 100 = 24.
                                scriptFontSize = (int)Math.Round(unitSize.Unit.Value * 16 / 100);
                                break;

                            //default size 16px. Multiple with em size 
                            case UnitType.Em:
                                // For example, 1.5em is 1.5 * 16 = 24.
                                scriptFontSize = (int)Math.Round(unitSize.Unit.Value * 16);
                                break;
                        }
                    }
                    break;
            }

            return scriptFontSize;
        }
    }
}
