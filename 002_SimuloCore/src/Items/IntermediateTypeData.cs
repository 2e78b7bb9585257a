using DiagramDesigner;

namespace Simulo.Core.Items
{
    /// <summary>
    /// Type data of a Simulo item: its inputs for the properties dialog and its simulation logic.
    /// </summary>
    public abstract class IntermediateTypeData : ItemTypeData
    {
        /// <summary>
        /// Whether the properties dialog lets the input count vary between MinInputs and
        /// MaxInputs.
        /// </summary>
        public bool VariableInputs { get; set; }
        public int MinInputs { get; set; }
        public int MaxInputs { get; set; }

        /// <summary>
        /// True when the item has an output connector.
        /// </summary>
        public bool HasOutput
        {
            get { return GetConnectorInfos().Exists(i => i.Orientation == ConnectorOrientation.Right); }
        }

        /// <summary>
        /// Two inputs, the gates' default; the items set their own after calling this.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            MinInputs = 2;
            MaxInputs = 2;
        }

        public abstract IntermediateSimulationLogic CreateSimulationLogic();
    }
}
