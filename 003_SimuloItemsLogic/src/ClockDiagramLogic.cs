/*
 * Holds the clock's toggle interval in milliseconds on the designer side. The properties dialog
 * edits it with a slider, Serialize and Deserialize save and load it as a ClockSpeed element, and
 * CopyDataTo hands it to the simulation object. CustomPropertiesDialog builds the slider and keeps
 * it in _slider, and OnPropertiesClicked later reads the chosen value back from there, so the
 * dialog must be built before its properties are applied.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using DiagramDesigner;
using Simulo.Core;
using Simulo.Core.Items;

namespace Simulo.Items.Logic
{
    public class ClockDiagramLogic : IntermediateDiagramLogic
    {
        /// <summary>
        /// Slider from the most recently built properties dialog, read back when the dialog's
        /// properties are applied.
        /// </summary>
        private Slider _slider;

        public double Interval { get; set; }

        public ClockDiagramLogic(DesignerItem parent) : base(parent)
        {
            // Default interval of 200 ms, inside the slider's 50 to 1000 range.
            Interval = 200;
        }

        public override void CopyDataTo(IntermediateSimulationLogic item)
        {
            var clock = item as ClockSimulationLogic;
            clock.Interval = Interval;
        }

        protected override void CustomPropertiesDialog(ItemPropertiesDialog ipd)
        {
            TextBlock textBlockSpeed = new TextBlock();
            textBlockSpeed.Text = "Clock speed:";
            textBlockSpeed.Margin = new Thickness(5, 0, 0, 0);
            textBlockSpeed.SetValue(Grid.ColumnProperty, 0);
            textBlockSpeed.SetValue(Grid.RowProperty, 1);

            Slider slider = new Slider();
            // The range is 50 to 1000 ms in steps of 10, and snapping keeps the value on a tick,
            // so a drag to 237 lands on 240.
            slider.Minimum = 50;
            slider.Maximum = 1000;
            slider.TickFrequency = 10;
            slider.IsSnapToTickEnabled = true;
            slider.Value = Interval;
            slider.Width = 100;
            slider.SetValue(Grid.ColumnProperty, 1);
            slider.SetValue(Grid.RowProperty, 1);
            _slider = slider;

            StackPanel panelMilliseconds = new StackPanel();
            panelMilliseconds.Orientation = Orientation.Horizontal;
            panelMilliseconds.SetValue(Grid.ColumnProperty, 2);
            panelMilliseconds.SetValue(Grid.RowProperty, 1);

            TextBlock textBlockSliderValue = new TextBlock();
            // This label follows the slider's Value live through a binding, and a fixed " ms"
            // suffix follows it.
            textBlockSliderValue.SetBinding(TextBlock.TextProperty, new Binding { Source = slider, Path = new PropertyPath("Value") });

            TextBlock textBlockMilliseconds = new TextBlock();
            textBlockMilliseconds.Text = " ms";

            panelMilliseconds.Children.Add(textBlockSliderValue);
            panelMilliseconds.Children.Add(textBlockMilliseconds);

            ipd.AddToGeneral(textBlockSpeed);
            ipd.AddToGeneral(slider);
            ipd.AddToGeneral(panelMilliseconds);
        }

        protected override void OnPropertiesClicked()
        {
            base.OnPropertiesClicked();

            Interval = _slider.Value;
        }

        public override List<XElement> Serialize()
        {
            var list = base.Serialize();

            list.Add(new XElement("ClockSpeed", Interval));

            return list;
        }

        public override void Deserialize(XElement item)
        {
            base.Deserialize(item);

            // Parsed with the invariant culture, so a saved value reads back the same under any
            // locale.
            Interval = int.Parse(item.Element("ClockSpeed").Value, CultureInfo.InvariantCulture);
        }
    }
}
