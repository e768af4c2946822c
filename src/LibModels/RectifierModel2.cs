using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Minenor.LibWeb;

namespace Minenor.LibModels
{
    // Rectifier model: nominal values and a loss model (no load loss + loss growing with the square of the power,
    // set by the efficiency at full load), used for the efficiency optimisation (number of rectifiers to keep on)
    public class RectifierModel2
    {
        public static Dictionary<string, RectifierModel2> listOfRectifierModels = new Dictionary<string, RectifierModel2>();

        public static RectifierModel2 CAR_24V = new RectifierModel2(new DaltaliaProduct("CAR1524TN", ""), 1500, 62.5f, 15, 0.90f, 3);
        public static RectifierModel2 CAR_3KW110V = new RectifierModel2(new DaltaliaProduct("CAR30110TN", ""), 3000, 27.3f, 25, 0.93f, 4);
        public static RectifierModel2 CAR_3KW96V = new RectifierModel2(new DaltaliaProduct("CAR3096TN", ""), 3000, 31.2f, 25, 0.93f, 4);
        public static RectifierModel2 CAR0548TN = new RectifierModel2(new DaltaliaProduct("CAR0548TN", ""), 500, 10.4f, 6, 0.90f, 1.5f);
        public static RectifierModel2 CAR0948TN = new RectifierModel2(new DaltaliaProduct("CAR0948TN", "4004 110 60953"), 850, 17.7f, 8, 0.91f, 2);
        public static RectifierModel2 CAR1048TN = new RectifierModel2(new DaltaliaProduct("CAR1048TN", ""), 1000, 20.8f, 9, 0.91f, 2);
        public static RectifierModel2 CAR1548TN = new RectifierModel2(new DaltaliaProduct("CAR1548TN", ""), 1500, 31.2f, 12, 0.92f, 3);
        public static RectifierModel2 CAR1848TN = new RectifierModel2(new DaltaliaProduct("CAR1848TN", ""), 1800, 37.5f, 14, 0.92f, 3);
        public static RectifierModel2 CAR2648TN = new RectifierModel2(new DaltaliaProduct("CAR2648TN", ""), 2600, 54.1f, 18, 0.93f, 4);
        public static RectifierModel2 ECOR0348TN = new RectifierModel2(DaltaliaProducts.RECT_ECOR0348, 250, 5.2f, 4, 0.89f, 1);

        public string name;
        public DaltaliaProduct daltaliaProduct;
        public float MaxCurrent;
        public float NominalPower;

        float NoLoadLoss;       // W, rectifier on without load
        float LossCoefficient;  // W per W², loss growing with the square of the output power
        float StandbyLoss;      // W, rectifier in remote off

        public RectifierModel2(DaltaliaProduct _daltaliaProduct, float _NominalPower, float _MaxCurrent, float _NoLoadLoss, float _EfficiencyAtFullLoad, float _StandbyLoss)
        {
            daltaliaProduct = _daltaliaProduct;
            name = _daltaliaProduct.Name;
            NominalPower = _NominalPower;
            MaxCurrent = _MaxCurrent;
            NoLoadLoss = _NoLoadLoss;
            LossCoefficient = (_NominalPower * (1 / _EfficiencyAtFullLoad - 1) - _NoLoadLoss) / (_NominalPower * _NominalPower);
            StandbyLoss = _StandbyLoss;
            listOfRectifierModels[name] = this;
        }

        public float GetLoss(float power)
        {
            return NoLoadLoss + LossCoefficient * power * power;
        }

        // efficiency in percent for a load given as a ratio of the nominal power
        public float GetEfficiency(float loadRatio)
        {
            float power = loadRatio * NominalPower;
            return 100 * power / (power + GetLoss(power));
        }

        // loss of the system when the load is shared by nbRectOn rectifiers and nbRectOff rectifiers are in remote off
        public float GetSystemLossSimple(float load, uint nbRectOn, uint nbRectOff)
        {
            float loss = nbRectOff * StandbyLoss;
            if (nbRectOn > 0)
            {
                loss += nbRectOn * GetLoss(load / nbRectOn);
            }
            return loss;
        }

        // number of rectifiers to keep on (among nbRect) which gives the smallest loss while delivering the load
        public uint GetOptimalNumberOfRect(float load, uint nbRect)
        {
            uint best = nbRect;
            float bestLoss = GetSystemLossSimple(load, nbRect, 0);
            for (uint n = 1; n < nbRect; n++)
            {
                float loss = GetSystemLossSimple(load, n, nbRect - n);
                if ((n * NominalPower >= load) && (loss < bestLoss))
                {
                    best = n;
                    bestLoss = loss;
                }
            }
            return best;
        }

        // efficiency curves (XML/SWF charts: load in % of the nominal power, efficiency in %) of one model (RectModel) or of all
        public static XmlDocument BuildXMLforChart(Hashtable hash, string language)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement chart = doc.CreateElement("chart");
            doc.AppendChild(chart);
            chart.AppendChild(doc.CreateElement("chart_type")).InnerText = "line";
            XmlElement chartData = doc.CreateElement("chart_data");
            chart.AppendChild(chartData);

            XmlElement row = doc.CreateElement("row");
            row.AppendChild(doc.CreateElement("null"));
            for (int load = 10; load <= 100; load += 10)
                row.AppendChild(doc.CreateElement("string")).InnerText = load.ToString() + "%";
            chartData.AppendChild(row);
            foreach (RectifierModel2 model in listOfRectifierModels.Values)
            {
                if (hash != null && hash["RectModel"] != null && hash["RectModel"].ToString() != model.name)
                    continue;
                row = doc.CreateElement("row");
                row.AppendChild(doc.CreateElement("string")).InnerText = model.name;
                for (int load = 10; load <= 100; load += 10)
                    row.AppendChild(doc.CreateElement("number")).InnerText = model.GetEfficiency(load / 100f).ToString("F2", MinenorStaticVars.theNumberFormat);
                chartData.AppendChild(row);
            }
            return doc;
        }

        // efficiency analysis of rectPresent rectifiers of a model: loss with all rectifiers on and with the optimal number on
        public static void AppendAdvancedHtml(ref StringBuilder html, bool javascript, string RectModel, uint rectPresent)
        {
            StringBuilder sb = new StringBuilder("<form action=\"efficiency_analysis.html\" method=\"get\"><select name=\"RectModel\">");
            foreach (string aname in listOfRectifierModels.Keys)
            {
                sb.Append("<option" + (aname == RectModel ? " selected=\"selected\"" : "") + ">" + aname + "</option>");
            }
            sb.Append("</select> <input type=\"text\" name=\"RectPresent\" value=\"" + rectPresent.ToString() + "\"/> <input type=\"submit\" value=\"OK\"/></form>");

            if (listOfRectifierModels.ContainsKey(RectModel) && rectPresent > 0)
            {
                RectifierModel2 model = listOfRectifierModels[RectModel];
                sb.Append("<table class=\"centered-table\"><tr>");
                sb.Append("<th class=\"line_name\">Load (W)</th>");
                sb.Append("<th class=\"line_name\">Loss All Rectifiers On (W)</th>");
                sb.Append("<th class=\"line_name\">Optimal Number Of Rectifiers On</th>");
                sb.Append("<th class=\"line_name\">Loss With Optimisation (W)</th>");
                sb.Append("</tr>");
                for (int ratio = 10; ratio <= 100; ratio += 10)
                {
                    float load = ratio * rectPresent * model.NominalPower / 100;
                    uint optimal = model.GetOptimalNumberOfRect(load, rectPresent);
                    sb.Append("<tr>");
                    sb.Append("<th class=\"cell_left\">" + load.ToString("F0", MinenorStaticVars.theNumberFormat) + "</th>");
                    sb.Append("<th class=\"cell_left\">" + model.GetSystemLossSimple(load, rectPresent, 0).ToString("F1", MinenorStaticVars.theNumberFormat) + "</th>");
                    sb.Append("<th class=\"cell_left\">" + optimal.ToString() + "</th>");
                    sb.Append("<th class=\"cell_left\">" + model.GetSystemLossSimple(load, optimal, rectPresent - optimal).ToString("F1", MinenorStaticVars.theNumberFormat) + "</th>");
                    sb.Append("</tr>");
                }
                sb.Append("</table>");
            }
            HTML_Generator.IncludeInHtml_Block(ref sb, "Efficiency Analysis", 1, "efficiency_analysis");
            html.Append(sb);
        }
    }
}
