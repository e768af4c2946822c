using System.Text;
using Minenor.LibWeb;

namespace Minenor.LibModels
{
    public static class DaltaliaProducts
    {
        // MCU (DC system monitoring units)
        public static DaltaliaProduct MCU_0948 = new DaltaliaProduct("MCU 4x850W", "SOFT 000030 01");
        public static DaltaliaProduct MCU_0024 = new DaltaliaProduct("MCU 24V", "SOFT 000031 01");
        public static DaltaliaProduct MCU_0348M4 = new DaltaliaProduct("MCU 4x250W", "SOFT 000032 01");
        public static DaltaliaProduct MCU_0548 = new DaltaliaProduct("MCU 4x500W", "SOFT 000033 01");
        public static DaltaliaProduct MCU_0948DW = new DaltaliaProduct("MCU 4x850W DW", "SOFT 000034 01");
        public static DaltaliaProduct MCU_1848 = new DaltaliaProduct("MCU 6x1800W", "SOFT 000035 01");
        public static DaltaliaProduct MCU_1848M3 = new DaltaliaProduct("MCU 3x1800W", "SOFT 000036 01");
        public static DaltaliaProduct MCU_30110 = new DaltaliaProduct("MCU 30110", "SOFT 000040 03");
        public static DaltaliaProduct MCU_30125 = new DaltaliaProduct("MCU 30125", "SOFT 000041 01");
        public static DaltaliaProduct MCU_3096 = new DaltaliaProduct("MCU 3096", "SOFT 000042 01");
        public static DaltaliaProduct MCU_1x6M3 = new DaltaliaProduct("MCU 1x6 M3", "SOFT 000068 01");
        public static DaltaliaProduct MCU_1X6 = new DaltaliaProduct("MCU 1x6", "SOFT 000069 03");
        public static DaltaliaProduct MCU_3048M6 = new DaltaliaProduct("MCU 6x2600W", "SOFT 000070 00");

        // Rectifiers
        public static DaltaliaProduct RECT_ECOR0348 = new DaltaliaProduct("ECOR0348TN", "4004 110 60348");

        // Remote power feeding
        public static DaltaliaProduct CEM03_RemotePowerFeedingSystem = new DaltaliaProduct("CEM03", "SOFT 000022 01");

        static DaltaliaProduct[] ListOfTableEntries = new DaltaliaProduct[] {
            MCU_0948, MCU_0024, MCU_0348M4, MCU_0548, MCU_0948DW, MCU_1848, MCU_1848M3, MCU_30110, MCU_30125, MCU_3096,
            MCU_1x6M3, MCU_1X6, MCU_3048M6, RECT_ECOR0348, CEM03_RemotePowerFeedingSystem };

        public static string HMTL_ListOfTableEntries()
        {
            StringBuilder sb = new StringBuilder("<table class=\"centered-table\">");
            sb.Append("<tr>");
            sb.Append("<th class=\"line_name\">Product Name</th>");
            sb.Append("<th class=\"line_name\">Software 12NC</th>");
            sb.Append("</tr>");
            foreach (DaltaliaProduct product in ListOfTableEntries)
            {
                sb.Append("<tr>");
                sb.Append("<th class=\"cell_left\">" + product.Name + "</th>");
                sb.Append("<th class=\"cell_left\">" + product.Software12NC + "</th>");
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            HTML_Generator.IncludeInHtml_Block(ref sb, "Daltalia Products", 1, "daltalia_products");
            return sb.ToString();
        }

        public static string HMTL_Rectifier_Efficiencies()
        {
            StringBuilder sb = new StringBuilder("<table class=\"centered-table\">");
            sb.Append("<tr>");
            sb.Append("<th class=\"line_name\">Rectifier Model</th>");
            sb.Append("<th class=\"line_name\">Nominal Power (W)</th>");
            for (int load = 10; load <= 100; load += 10)
            {
                sb.Append("<th class=\"line_name\">" + load.ToString() + "%</th>");
            }
            sb.Append("</tr>");
            foreach (RectifierModel2 model in RectifierModel2.listOfRectifierModels.Values)
            {
                sb.Append("<tr>");
                sb.Append("<th class=\"cell_left\">" + model.name + "</th>");
                sb.Append("<th class=\"cell_left\">" + model.NominalPower.ToString(MinenorStaticVars.theNumberFormat) + "</th>");
                for (int load = 10; load <= 100; load += 10)
                {
                    sb.Append("<th class=\"cell_left\">" + model.GetEfficiency(load / 100f).ToString("F1", MinenorStaticVars.theNumberFormat) + "</th>");
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            HTML_Generator.IncludeInHtml_Block(ref sb, "Rectifier Efficiencies", 1, "rectifier_efficiencies");
            return sb.ToString();
        }
    }
}
