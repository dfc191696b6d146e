/*
 * Builds a WpsSummary from a WpsEntity in two ways: one copies same-named properties with
 * ServiceStack's TranslateTo and then sets the rest, the other assigns each field by hand. Both
 * choose the fillet code when Fillet contains "F" and otherwise the groove code. That code's
 * leading digit becomes a position name through DetermineWeldLocation. The distinct processes of
 * the entity's layers become WeldProcess.
 */
namespace Quadavex.LiveArc.ServiceModels.Mapping
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quadavex.LiveArc.DataAccess.Entities.Mig;
    using ServiceStack.Common;

    public static class WpsSummaryMapping
    {
        public static WpsSummary MapToWpsSummary(this WpsEntity wpsEntity)
        {
            // TranslateTo fills only properties whose names match, so the assignments below cover
            // the ones named differently, such as Id to WpsId.
            var summary = wpsEntity.TranslateTo<WpsSummary>();

            summary.WpsId = wpsEntity.Id;

            // Fillet must not be null, since Contains would throw. For example, "2F" selects the
            // fillet code and gives "Horizontal".
            bool isFillet = wpsEntity.Fillet.Contains("F");

            summary.MaterialThickness = wpsEntity.Thickness;

            summary.MaterialThicknessUnits = wpsEntity.ThicknessUnits;

            summary.SecondaryMaterialThickness = wpsEntity.SecondaryThickness;

            summary.SecondaryMaterialThicknessUnits = wpsEntity.SecondaryThicknessUnits;

            summary.Position = DetermineWeldLocation(isFillet ? wpsEntity.Fillet : wpsEntity.Groove);
            
            // Starting with an empty list means an entity with no layers yields an empty
            // WeldProcess rather than null.
            summary.WeldProcess = new List<string>();
            if (wpsEntity.WpsLayers.Count > 0)
            {
                summary.WeldProcess =
                    wpsEntity.WpsLayers.Select(x => x.Process).Distinct().ToList();
            }

            summary.BaseMetal = wpsEntity.MetalType;

            return summary;
        }

        public static WpsSummary MapToWpsSummaryExplicit(this WpsEntity wpsEntity)
        {
            bool isFillet = wpsEntity.Fillet.Contains("F");
            // Only the properties listed here are set; nothing is copied by name.
            WpsSummary wpsSummary = new WpsSummary
                                        {
                                            WpsId = wpsEntity.Id,
                                            WpsName = wpsEntity.WpsName,
                                            IsVisibleToStudents = wpsEntity.IsVisibleToStudents,
                                            BaseMetal = wpsEntity.MetalType,
                                            WeldType = wpsEntity.WeldType,
                                            JointType = wpsEntity.JointType,

                                            MaterialThickness = wpsEntity.Thickness,
                                            MaterialThicknessUnits = wpsEntity.ThicknessUnits,

                                            SecondaryMaterialThickness = wpsEntity.SecondaryThickness,
                                            SecondaryMaterialThicknessUnits = wpsEntity.SecondaryThicknessUnits,

                                            Position = DetermineWeldLocation(isFillet ? wpsEntity.Fillet : wpsEntity.Groove),
                                            WeldProcess = new List<string>()
                                        };
            if (wpsEntity.WpsLayers.Any())
            {
                wpsSummary.WeldProcess = wpsEntity.WpsLayers.Select(x => x.Process).Distinct().ToList();
            }

            return wpsSummary;
        }

        /// <summary>
        /// Index 0 is the empty string, so a leading "0" gives the same result as a failed parse.
        /// </summary>
        private static readonly string[] weldLocations = { "", "Flat", "Horizontal", "Vertical", "Overhead" };

        public static string DetermineWeldLocation(string joint)
        {
            string weldLocation = "";

            int index = -1;
            // Only the first character is read, and an empty joint makes Substring throw. "3G"
            // gives 3, which is "Vertical". "5G" is out of range, and a non-digit fails to parse,
            // so both return "".
            bool success = Int32.TryParse(joint.Substring(0,1), out index);

            if (success && index >= 0 && index < weldLocations.Length)
            {
                weldLocation = weldLocations[index];
            }

            return weldLocation;
        }
    }
}
