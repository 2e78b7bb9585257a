/*
 * Runs the main window of a logic-circuit editor and simulator. It wires the file, print,
 * simulate, about and exit commands to handlers, tracks the current file name and an
 * unsaved-changes flag, and asks the user to save before New, Open or closing the window can
 * discard changes. Starting a simulation turns every diagram item and connector into simulation
 * items and linked nodes, hands them to the simulation manager and starts a one-shot timer. Each
 * tick runs one step on the UI thread: it colours the wires by signal, copies data between the
 * simulation logic and the diagram logic, and restarts the timer. Stopping resets the colours and
 * unlocks the designer; while a run is active the file and print commands are disabled.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;
using Microsoft.Win32;

using DiagramDesigner;
using Simulo.Core.Items;
using Simulo.Core.Simulation;

namespace Simulo.GUI
{
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        #region Proprieties

        // Variabili di stato
        SimulationManager SimulationManager { get; set; }
        /// <summary>
        /// Items built for the current run. After a start, this same list is also the manager's
        /// Items, and UpdateDiagramGUI walks it to colour the wires and copy results back to the
        /// diagram.
        /// </summary>
        List<SimulationItem> SimulationItemList { get; set; }
        public System.Timers.Timer SimulationTimer { get; set; }
        /// <summary>
        /// Short name shown in the title and in the save prompts.
        /// </summary>
        public string DocumentFileName { get; set; }
        /// <summary>
        /// Full path used for saving; the value "Untitled" marks a document that has never been
        /// saved, and Save_Executed then turns into Save As.
        /// </summary>
        public string DocumentFileNameAbs { get; set; }
        /// <summary>
        /// Unsaved-changes flag: every diagram change sets it, and only a successful load, save or
        /// New clears it; after a Yes in a save prompt, the code reads it again to learn whether
        /// the save went through.
        /// </summary>
        bool DocumentChanged { get; set; }

        static public RoutedCommand About = new RoutedCommand();
        static public RoutedCommand Simulate = new RoutedCommand();
        static public RoutedCommand Exit = new RoutedCommand();

        /// <summary>
        /// InitWindow copies this into DesignerCanvas.ApplicationTitle, which New_Executed reads
        /// back when it builds the title.
        /// </summary>
        static public string ApplicationTitle = "Simulo";

        // Codice per l'aggiornamento da parte del windows manager
        public static readonly DependencyProperty SimulationModeProperty =
            DependencyProperty.Register("SimulationMode",
                typeof(bool), typeof(MainWindow),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Backed by a dependency property and also raises PropertyChanged, so bindings of either
        /// kind see the change; it gates the file and print commands and each timer step.
        /// </summary>
        public bool SimulationMode
        {
            get { return (bool)GetValue(SimulationModeProperty); }
            set
            {
                SetValue(SimulationModeProperty, value);
                // Code that calls SetValue directly skips this setter, so it raises no
                // PropertyChanged.
                NotifyPropertyChanged("SimulationMode");
            }
        }

        #endregion

        #region Initializers

        public MainWindow()
        {
            // Must run first, because the code below uses MyDesigner, _applicationToolbar and
            // _applicationMenu, which it creates.
            InitializeComponent();

            // Definizione dei Command Binding
            CommandBindings.Add(new CommandBinding(ApplicationCommands.New, New_Executed, New_Enabled));
            // Each CanExecute handler returns false while SimulationMode is true, so Open, Save,
            // Save As, Print and New are unavailable during a run.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, Open_Executed, Open_Enabled));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, Save_Executed, Save_Enabled));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.SaveAs, SaveAs_Executed, SaveAs_Enabled));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Print, Print_Executed, Print_Enabled));
            // Simulate, About and Exit have no CanExecute handler, so they stay enabled; this lets
            // the same command stop a running simulation.
            CommandBindings.Add(new CommandBinding(Simulate, Simulate_Executed));
            CommandBindings.Add(new CommandBinding(About, About_Executed));
            CommandBindings.Add(new CommandBinding(Exit, Exit_Executed));

            // Simulate is static, so this F5 gesture sits on the shared command object and not on
            // this window alone.
            Simulate.InputGestures.Add(new KeyGesture(Key.F5));

            // Inizializzo il simulatore del circuito
            SimulationManager = new SimpleSimulationManager();
            // An empty list, so the field is never null before the first run.
            SimulationItemList = new List<SimulationItem>();

            SimulationTimer = new System.Timers.Timer();
            // Ticks 75 ms after each step has been drawn, so at most about 13 simulation steps and
            // redraws per second. Each tick starts the timer again, so ticks never overlap.
            SimulationTimer.Interval = 75.0;
            SimulationTimer.AutoReset = false;
            SimulationTimer.Elapsed += SimulationTimerTick;


            // Set through the DesignerCanvas type, so it is a static setting and not one tied to
            // this designer.
            DesignerCanvas.WayOfConnecting = WayOfConnecting.EndConnectorDependent;
            // Each diagram edit goes through MyDesigner_DiagramChanged, which marks the document
            // as changed.
            MyDesigner.DiagramChanged += new DiagramChangedEventHandler(MyDesigner_DiagramChanged);

            // The Closing handler can cancel the close when the user keeps unsaved changes.
            Closing += MainWindow_Closing;

            // The toolbar and the menu get a reference to this window.
            this._applicationToolbar.Initialize(this);
            this._applicationMenu.Initialize(this);

            // Every window starts as an unnamed, never-saved document.
            DocumentFileName = "Untitled";
            DocumentFileNameAbs = "Untitled";

            // Fills the toolboxes and registers the pattern items after the names are set.
            InitWindow();
        }

        /// <summary>
        /// The chained constructor runs first, so a failed load leaves the empty Untitled document
        /// it set up; on success the title shows the full path that was passed in.
        /// </summary>
        public MainWindow(string fileName)
            :this()
        {
            try
            {
                // XElement.Load throws for a missing file or malformed XML; that error, and any
                // error from LoadDiagram, is caught below.
                XElement load = XElement.Load(fileName);
                MyDesigner.LoadDiagram(load);
                DocumentFileName = System.IO.Path.GetFileName(fileName);
                DocumentFileNameAbs = fileName;
                DocumentChanged = false;
                this.Title = fileName + " - " + ApplicationTitle;
            }
            catch (Exception)
            {
                MessageBox.Show("There was an error opening the file.", ApplicationTitle, MessageBoxButton.OK);
            }
        }

        #endregion

        #region Command Methods

        private void New_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (DocumentChanged)
            {
                // Yes is the default button, so pressing Enter saves.
                MessageBoxResult result = MessageBox.Show("Save changes to document " + DocumentFileName + " ?", ApplicationTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation, MessageBoxResult.Yes);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        // Yes saves and then carries on, No discards the changes, and Cancel
                        // leaves the current document untouched. A save that did not happen
                        // leaves it untouched too.
                        Save_Executed(null, null);
                        if (DocumentChanged)
                            return;
                        break;
                    case MessageBoxResult.Cancel:
                        return;
                }
            }

            // Reached after No, or after a Yes whose save cleared DocumentChanged.
            MyDesigner.NewDiagram();
            // Reads DesignerCanvas.ApplicationTitle, which InitWindow set equal to
            // ApplicationTitle, so the title matches the one the other commands build.
            this.Title = "Untitled" + " - " + DesignerCanvas.ApplicationTitle;
            DocumentFileName = "Untitled";
            DocumentFileNameAbs = "Untitled";
            DocumentChanged = false;
        }

        private void New_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (SimulationMode == false);
        }

        private void Open_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (DocumentChanged)
            {
                MessageBoxResult result = MessageBox.Show("Save changes to document " + DocumentFileName + " ?", ApplicationTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation, MessageBoxResult.Yes);
                switch (result)
                {
                    // Yes saves and then carries on, No discards the changes, and Cancel leaves
                    // the current document untouched. A save that did not happen leaves it
                    // untouched too.
                    case MessageBoxResult.Yes:
                        Save_Executed(null, null);
                        if (DocumentChanged)
                            return;
                        break;
                    case MessageBoxResult.Cancel:
                        return;
                }
            }

            // Null means the dialog was cancelled: the current diagram stays as it is, still
            // unsaved if the user answered No above.
            OpenFileDialog openFileDlg = LoadOpenFileDialog();

            if (openFileDlg == null)
                return;

            try
            {
                // If loading throws, the names, title and flag keep their old values, and only the
                // error message is shown.
                XElement load = XElement.Load(openFileDlg.FileName);
                MyDesigner.LoadDiagram(load);

                DocumentFileName = System.IO.Path.GetFileName(openFileDlg.FileName);
                DocumentFileNameAbs = openFileDlg.FileName;
                this.Title = DocumentFileName + " - " + ApplicationTitle;

                DocumentChanged = false;

            }
            catch (Exception)
            {
                MessageBox.Show("There was an error opening the file.", ApplicationTitle, MessageBoxButton.OK);
            }
        }

        private void Open_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (SimulationMode == false);
        }

        private void Save_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (SimulationMode == false);
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The save prompts call this with null arguments; the nulls are passed on to
            // SaveAs_Executed, which does not read them.
            if (DocumentFileNameAbs == "Untitled")
            {
                SaveAs_Executed(sender, e);
                return;
            }

            // A new Root element is built for each save, so the whole file is replaced.
            XElement newXml = new XElement("Root");

            MyDesigner.SaveDiagram(newXml);
            try
            {
                // If the write fails, DocumentChanged stays true, so a prompt that called this
                // keeps the document or the window open.
                newXml.Save(DocumentFileNameAbs);
            }
            catch (Exception)
            {
                MessageBox.Show("There was an error saving the file.", ApplicationTitle, MessageBoxButton.OK);
                return;
            }

            DocumentChanged = false;
            this.Title = DocumentFileName + " - " + ApplicationTitle;
        }

        private void SaveAs_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (SimulationMode == false);
        }

        private void SaveAs_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // SaveFile returns "" when the dialog is cancelled; when a path is chosen, it has
            // already stored the new names and a title without the asterisk, before the write
            // below.
            string s = SaveFile();

            if (s == "")
                return;

            XElement newXml = new XElement("Root");

            MyDesigner.SaveDiagram(newXml);
            try
            {
                newXml.Save(s);
            }
            catch (Exception)
            {
                MessageBox.Show("There was an error saving the file.", ApplicationTitle, MessageBoxButton.OK);
                return;
            }

            DocumentChanged = false;
        }

        private void Print_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.MyDesigner.SelectionManager.ClearSelection();

            PrintDialogue printDialogue = new PrintDialogue();
            printDialogue.Owner = this;
            // ShowDialog returns bool?; GetValueOrDefault treats a null result as not confirmed.
            if (printDialogue.ShowDialog().GetValueOrDefault() == true)
            {
                printDialogue.PrintDiagram();
            }
        }

        private void Print_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (SimulationMode == false);
        }

        private void Simulate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The same command starts and stops a run. Setting the flag to false first makes any
            // tick that is already queued return without stepping.
            SimulationMode = !SimulationMode;

            if (SimulationMode == true)
            {
                //Building the map for simulation
                SimulationItemList = BuildSimulationMap();
                SimulationManager.Items = SimulationItemList;
                SimulationManager.Start();

                //Starting the timer
                SimulationTimer.Start();

                //Locking things...
                MyDesigner.AllowDrop = false;
                // With AllowDrop off, no toolbox item can be dropped onto the diagram during a
                // run.
                MyDesigner.IsLocked = true;


            }
            else
            {
                //Stop the simu manager
                SimulationManager.Stop();

                //Stop the timer
                SimulationTimer.Stop();

                //Clearing the diagram:
                ClearDiagram();

                //Unlocking things...
                MyDesigner.AllowDrop = true;
                MyDesigner.IsLocked = false;
            }
        }

        /// <summary>
        /// Keeps the most recently opened About dialog.
        /// </summary>
        AboutDialogue aboutSimulo;

        private void About_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            aboutSimulo = new AboutDialogue();
            // Modal: blocks this window until the dialog closes.
            aboutSimulo.ShowDialog();
        }

        private void Exit_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Closing the window, not Shutdown, so the save prompt in MainWindow_Closing can keep
            // it open; the application ends with its last window.
            this.Close();
        }

        #endregion

        #region Other handlers

        /// <summary>
        /// Simulation Handlers
        /// </summary>
        private void SimulationTimerTick (object sender, ElapsedEventArgs e)
        {
            // The callback runs on a thread-pool thread, because no SynchronizingObject is set. So
            // the step and the redraw are queued to the UI thread, which also handles the clicks
            // on the items, and are skipped when the run has been stopped meanwhile.
            this.Dispatcher.BeginInvoke(new Action(delegate
            {
                if (SimulationMode == false)
                    return;
                // One simulation step, then the canvas shows its result.
                SimulationManager.Update();
                UpdateDiagramGUI();
                // Runs only while SimulationMode is true, so once a run stops, a late tick never
                // restarts the timer.
                SimulationTimer.Start();
            }));
        }

        public void InitWindow()
        {
            // New_Executed later reads this static title back from DesignerCanvas.
            DesignerCanvas.ApplicationTitle = MainWindow.ApplicationTitle;
            CreateToolboxes();
            LoadItems();
        }

        private void MyDesigner_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // RequestBringIntoView bubbles up, and marking it handled stops ancestors such as a
            // ScrollViewer from scrolling to the element that asked for it.
            e.Handled = true;
        }

        private void MyDesigner_DiagramChanged()
        {
            // The asterisk marks unsaved changes until a save, load or New rewrites the title.
            this.Title = DocumentFileName + "* - " + ApplicationTitle;
            DocumentChanged = true;
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if (DocumentChanged)
            {
                MessageBoxResult result =
                MessageBox.Show("Save changes to document " + DocumentFileName + " ?", ApplicationTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation, MessageBoxResult.Yes);
                switch (result)
                {
                    // Yes saves and lets the window close, No closes without saving, and Cancel
                    // or a save that did not happen keeps the window open through e.Cancel.
                    case MessageBoxResult.Yes:
                        Save_Executed(null, null);
                        e.Cancel = DocumentChanged;
                        break;
                    case MessageBoxResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }

        #endregion

        #region Window and Items initialization methods

        /// Creation of Toolboxes
        private void CreateToolboxes()
        {
            // Registers the toolbox groups with the designer; InitWindow calls this before
            // LoadItems adds the items.
            ToolboxDesigner.Add("Switches", true, MyDesigner);
            ToolboxDesigner.Add("Gates", true, MyDesigner);
            ToolboxDesigner.Add("FlipFlops", false, MyDesigner);
            ToolboxDesigner.Add("ALU", false, MyDesigner);
            ToolboxDesigner.Add("Misc", false, MyDesigner);
            ToolboxDesigner.Add("Display", true, MyDesigner);
        }

        /// Loading of pattern Items of Toolboxes
        private void LoadItems()
        {
            // Each call hands the designer a new item instance; InitializeItems runs once, after
            // the last one.
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.SwitchItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.PushButtonItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.ClockItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.VCCItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.GNDItem());

            MyDesigner.AddPatternItem(new Simulo.Items.Logic.AndGateItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.OrGateItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.NotGateItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.NAndGateItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.NOrGateItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.XOrGateItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.XNOrGateItem());

            MyDesigner.AddPatternItem(new Simulo.Items.Logic.DFlipFlopItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.RSFlipFlopItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.JKFlipFlopItem());

            MyDesigner.AddPatternItem(new Simulo.Items.Logic.FAItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.HAItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.MultiplexerItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.SRGItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.BCDtoSEGItem());

            MyDesigner.AddPatternItem(new Simulo.Items.Logic.SimpleLightItem());
            MyDesigner.AddPatternItem(new Simulo.Items.Logic.SevenSegmentItem());

            MyDesigner.InitializeItems();
        }

        #endregion

        #region SaveFile Methods

        /// Loads an interface to open a file
        private OpenFileDialog LoadOpenFileDialog()
        {
            // Open Dialog
            OpenFileDialog openFileDlg = new OpenFileDialog();

            //Options: 
            openFileDlg.Filter = "Simulation File (*.sim)|*.sim|All Files (*.*)|*.*";

            // Returns null when the user cancels, so the caller knows not to load anything.
            if (openFileDlg.ShowDialog().GetValueOrDefault() == true)
                return openFileDlg;
            else
                return null;

        }

        /// Loads an interface to save a file
        private string SaveFile()
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "Simulation File (*.sim)|*.sim";

            if (saveFileDlg.ShowDialog().GetValueOrDefault() == true)
            {
                // The names and title change as soon as a path is confirmed, before any data is
                // written.
                DocumentFileName = System.IO.Path.GetFileName(saveFileDlg.FileName);
                DocumentFileNameAbs = saveFileDlg.FileName;

                this.Title = DocumentFileName + " - " + ApplicationTitle;

                return saveFileDlg.FileName;
            }
            else
                return "";
        }

        #endregion

        #region Simulation Methods

        /// Build the Simulation nodes graph
        private List<SimulationItem> BuildSimulationMap()
        {
            // Works in three passes: one simulation item per designer item, one node per
            // connector, then links between nodes and between each node and its item.
            List<SimulationItem> simulationList = new List<SimulationItem>();

            // Add all Items
            foreach (ISelectable a in MyDesigner.Children)
            {
                // Connections are also children of the canvas; this pass skips them.
                if (a is DesignerItem)
                {
                    DesignerItem designerItem = a as DesignerItem;
                    // Both casts use as, so every designer item must carry IntermediateTypeData
                    // and IntermediateDiagramLogic, or the calls below throw
                    // NullReferenceException.
                    IntermediateTypeData typeData = designerItem.TypeData as IntermediateTypeData;
                    IntermediateSimulationLogic simulationLogic = typeData.CreateSimulationLogic();

                    IntermediateDiagramLogic diagramLogic = designerItem.Logic as IntermediateDiagramLogic;

                    // The run starts from the state the item has on the canvas.
                    diagramLogic.CopyDataTo(simulationLogic);

                    // This back-link is how the node pass and UpdateDiagramGUI find the simulation
                    // item for a designer item.
                    simulationLogic.ReferencedItem = designerItem;
                    simulationList.Add(simulationLogic);
                }
            }

            // Build the node list
            List<ItemNode> nodeList = new List<ItemNode>();

            foreach (ISelectable a in MyDesigner.Children)
            {
                if (a is DesignerItem)
                {
                    DesignerItem designerItem = a as DesignerItem;

                    List<Connector> connectorList = new List<Connector>();
                    // Fills connectorList with the connectors of this item.
                    designerItem.GetConnectors(designerItem, connectorList);

                    //foreach connector associated to current designerItem
                    foreach (Connector cn in connectorList)
                    {
                        // One node per connector: a two-input AND gate with one output yields
                        // three nodes, all with the gate's simulation item as Parent.
                        ItemNode newNode = new ItemNode();

                        // A linear search of the item list; the last match wins, and each designer
                        // item has exactly one entry from the first pass.
                        foreach (SimulationItem item in simulationList)
                            if (item.ReferencedItem == designerItem)
                                newNode.Parent = item;

                        newNode.ReferencedItem = cn;

                        nodeList.Add(newNode);
                    }
                }
            }

            // Build the node connectivity graph
            foreach (ItemNode node in nodeList)
            {
                Connector referencedConnector = node.ReferencedItem as Connector;

                //foreach connection associated to current connector
                foreach (Connection connection in referencedConnector.Connections)
                {
                    // Add the connected node to the simulation node list
                    Connector connectedConnector;
                    // Takes the far end: if this connector is not the Sink, the Sink is the other
                    // end; otherwise the Source is.
                    connectedConnector = (connection.Sink != referencedConnector) ? connection.Sink : connection.Source; 

                    // Nodes are matched by reference to the connector; a node appears once per
                    // connection, so two connections between the same pair add the far node twice.
                    foreach (ItemNode n in nodeList)
                    {
                        if (n.ReferencedItem == connectedConnector)
                            node.ConnectedNodeList.Add(n);
                    }
                }

                // Bind the node to the corrisponding simulation item
                SimulationItem item = node.Parent;

                // Left connectors become inputs and Right connectors become outputs, so the AND
                // gate above gets two InputList entries and one OutputList entry. Connectors
                // facing any other way stay in the graph but in neither list.
                if (referencedConnector.Orientation == ConnectorOrientation.Left)
                    item.InputList.Add(node);
                if (referencedConnector.Orientation == ConnectorOrientation.Right)
                    item.OutputList.Add(node);
            }

            // Kept on the manager so the redraw and ClearDiagram can colour every connector.
            SimulationManager.Nodes = nodeList;

            return simulationList;
        }

        /// Update the diagram graphic
        private void UpdateDiagramGUI()
        {
            // Update color of each connection and each connector
            foreach (IntermediateSimulationLogic l in SimulationItemList)
            {
                // Only output nodes colour connections, so each wire takes the signal of its
                // driving end: true gives red and false gives blue.
                foreach (ItemNode node in l.OutputList)
                {
                    Connector connector = node.ReferencedItem as Connector;

                    foreach (Connection c in connector.Connections)
                    {
                        if (node.Signal == true)
                            c.StrokeColor = Brushes.Red;
                        else
                            c.StrokeColor = Brushes.Blue;
                    }
                }
            }

            // Update color of each connector
            foreach (ItemNode nd in SimulationManager.Nodes)
            {
                // Every node's connector is coloured, inputs included, by that node's own signal.
                Connector connector = nd.ReferencedItem as Connector;

                if (nd.Signal == true)
                    connector.ConnectorLinesStroke = Brushes.Red;
                else
                    connector.ConnectorLinesStroke = Brushes.Blue;
            }

            //Copy back all data from SimulationItems to IntermediateDiagramsItems
            foreach (IntermediateSimulationLogic l in SimulationItemList)
            {
                // Copies the step's results into the diagram logic, so Draw renders them.
                DesignerItem d = l.ReferencedItem as DesignerItem;
                IntermediateDiagramLogic data = d.Logic as IntermediateDiagramLogic;
                l.CopyDataTo(data);
            }

            //Call the draw system for each designeritem
            foreach (ISelectable a in MyDesigner.Children)
            {
                if (a is DesignerItem)
                {
                    DesignerItem designerItem = a as DesignerItem;

                    IntermediateDiagramLogic logic = designerItem.Logic as IntermediateDiagramLogic;

                    // After drawing, the diagram logic is copied back into its simulation item, so
                    // the next Update starts from what the diagram side holds.
                    logic.Draw();

                    // A linear search of the manager's items, stopping at the first one that
                    // references this designer item.
                    foreach (IntermediateSimulationLogic l in SimulationManager.Items)
                    {
                        if (l.ReferencedItem == designerItem)
                        {
                            logic.CopyDataTo(l);
                            break;
                        }
                    }

                    // Asks WPF to render the item again with its new state.
                    designerItem.InvalidateVisual();
                }
            }
        }

        /// Clear the status of diagram (Colors)
        private void ClearDiagram()
        {
            // Update color of each connector
            foreach (ItemNode nd in SimulationManager.Nodes)
            {
                Connector connector = nd.ReferencedItem as Connector;

                // Black is the resting colour used outside simulation.
                connector.ConnectorLinesStroke = Brushes.Black;
            }

            //Call the draw system for each designeritem
            foreach (ISelectable a in MyDesigner.Children)
            {
                // Connections are canvas children too, so their colour is reset here.
                if (a is Connection)
                {
                    Connection conn = a as Connection;

                    conn.StrokeColor = Brushes.Black;
                }

                if (a is DesignerItem)
                {
                    DesignerItem designerItem = a as DesignerItem;

                    IntermediateDiagramLogic logic = designerItem.Logic as IntermediateDiagramLogic;

                    // Clears the simulation state shown on the item before it is redrawn.
                    logic.Clear();

                    designerItem.InvalidateVisual();
                }
            }
        }

        #endregion

        #region Event Property Changed Handling

        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(String info)
        {
            // Null when nothing has subscribed, so the event is raised only when there is a
            // handler.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        #endregion
    }
}
