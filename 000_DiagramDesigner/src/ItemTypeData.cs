using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DiagramDesigner
{
    /// <summary>
    /// Describes one kind of item: its toolbox entry, its stencil drawing and connectors, and the
    /// logic that each placed item gets. One instance per kind is registered with the canvas as
    /// its pattern.
    /// </summary>
    public abstract class ItemTypeData
    {
        /// <summary>
        /// The stencil dictionary, loaded from xFile on first use.
        /// </summary>
        private ResourceDictionary _stencil;

        public ItemTypeData()
        {
            xContent = new List<string>();
        }

        #region Properties

        public string Title { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Name of the toolbox the item is listed in.
        /// </summary>
        public string Assignment { get; set; }

        /// <summary>
        /// xContent[0] is the key of the item's drawing in the stencil.
        /// </summary>
        public List<string> xContent { get; set; }

        /// <summary>
        /// Key of the item's connector list in the stencil.
        /// </summary>
        public string xConnectorDecorator { get; set; }

        /// <summary>
        /// Pack URI of the stencil resource dictionary.
        /// </summary>
        public string xFile { get; set; }

        /// <summary>
        /// Width of the item on the canvas.
        /// </summary>
        public double ItemSize { get; set; }

        #endregion

        #region Methods

        public void Initialize()
        {
            OnInitialize();
        }

        protected virtual void OnInitialize()
        {
        }

        public abstract ItemDiagramLogic CreateDiagramLogic(DesignerItem parent);

        /// <summary>
        /// Gives every caller its own unfrozen copy, because the item logics change the
        /// transforms and colours of their own drawing.
        /// </summary>
        public DrawingImage GetDrawing()
        {
            return (GetStencil()[xContent[0]] as DrawingImage).Clone();
        }

        /// <summary>
        /// The connectors in stencil order: the simulation logic indexes inputs and outputs in
        /// this order.
        /// </summary>
        public List<ConnectorInfo> GetConnectorInfos()
        {
            return new List<ConnectorInfo>(GetStencil()[xConnectorDecorator] as ConnectorInfo[]);
        }

        private ResourceDictionary GetStencil()
        {
            if (_stencil == null)
                _stencil = Application.LoadComponent(new Uri(xFile, UriKind.Relative)) as ResourceDictionary;
            return _stencil;
        }

        #endregion
    }
}
