/*
 * Presents the connector's document window: the relations read from rel.xml and, for the selected
 * relation, a paged and sortable list of its document entries, its folder's files or an archive
 * search result, plus views that follow a log file. Handlers only change shared fields (docList,
 * from, sort column and direction, filter and archive criteria, fileName, dirName) and then call
 * fillDocumentsList, which sets up the view and starts fillDocsOut, fillDocsIn or fillDocsDir on
 * docThread. The log views run fillLogsList on logList, which reads a file to its end and then
 * polls every three seconds. A running worker is aborted before another one starts.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using TalbeNix;

namespace FenriRen
{
	/// <summary>
	/// The user never closes this form: Closing is cancelled and the window is hidden, so one
	/// instance keeps its sort, paging and filter state between showings.
	/// </summary>
	public class DataForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Maps the resource key "DataForm.menu" plus a menu item's designer text to that item.
		/// menuIterate and itemIterate fill it once, and menuIterate2 uses it to reapply
		/// translations after the visible Text has already been replaced. Hashtable.Add throws on a
		/// duplicate key, so two menu items with the same designer text would make the constructor
		/// fail.
		/// </summary>
		private Hashtable itemList = new Hashtable();
		//Zmienne globalne
		ECMain ec;						// bazowa klasa uruchamiająca pracę klienta melrenex
		/// <summary>
		/// Worker that runs fillDocsOut, fillDocsIn or fillDocsDir. Every path that starts a new
		/// one aborts the previous one first, so only one fill works on the shared list fields at a
		/// time.
		/// </summary>
		Thread docThread;				// wątek wyświtlania listy dokumentów w oddzielnym wątku
		/// <summary>
		/// Worker running fillLogsList. It is aborted by hide, refresh, a file or level change and
		/// the stop button, and replaced when reading restarts.
		/// </summary>
		Thread logList;					// wątek wyświetlania logów
		/// <summary>
		/// Rows of the current entry or file list: one row per entry, with column positions that
		/// depend on the view. Null means the next fill method must query its source again.
		/// Handlers that only page or re-sort leave it set, so the worker reuses the rows it
		/// already read.
		/// </summary>
		string [,] docList;				// aktualna lista dokumentów
		/// <summary>
		/// Source for the fill workers: the relation's entry XML file for the sent and received
		/// lists, or the relation's folder path for the folder views.
		/// </summary>
		string fileName; 				// aktualnie otwierany plik z dokumentami
		/// <summary>
		/// Base folder that the double-click handlers put in front of a file name before opening
		/// it. It stays null until a relation's documents have been shown once, and the handlers do
		/// nothing while it is null.
		/// </summary>
		string dirName;					// '' z katalogami
		/// <summary>
		/// When true, the fill worker re-sorts docList before paging. Every handler that changes
		/// the list, the sort column or the direction sets it.
		/// </summary>
		bool sortChange;				// w którą stronę sotrować
		/// <summary>
		/// Chooses between the two lists of an outgoing relation: true shows the entries read from
		/// the XML file, false shows the files waiting in the relation's folder.
		/// buttonChangeList_Click toggles it, and archive mode forces it to true.
		/// </summary>
		bool outSent;					// 1 jeśli pokazywane są wysłane OUTy 0 XMLe do wysłania
		/// <summary>
		/// Same choice for an incoming relation: true shows received entries from the XML file,
		/// false shows the relation's folder. It starts true, and only buttonChangeList_Click
		/// toggles it.
		/// </summary>
		bool inReceived;				// 1 jeśli pokazywane są dokumenty otrzymane IN'ów 0 pliki XML do odbioru
		/// <summary>
		/// fillDocumentsList sets this from the selected relation's direction. The sort and toggle
		/// handlers use it to know whether outSent or inReceived applies and which sort fields to
		/// change.
		/// </summary>
		bool inActive;					// zmienna użyta kilka razy żeby zmienic 1 jeśli jest IN, 0 jeśli out
		// aktualne ustawienie kolumny i kierunku sortowania dla OUT wysłanych i XML do wysłania
		int from; 						// od jakiego miejsca zaczynać listę pokazywania
		/// <summary>
		/// Index into comboBoxSort for the sent-list view. fillDocsOut maps it to the column pair
		/// passed to util.sortTables.
		/// </summary>
		int sortByOutSent;				// numer kolumny według której sortowane są dokumenty out wysłane i xml do wysłania
		/// <summary>
		/// 1 walks the sorted rows from the front and 0 walks them from the end, so the default 0
		/// shows the last sorted row first.
		/// </summary>
		int sortTypeOutSent;			// kierunek sortwania 0 - malejaco 1 - rosnąco
		/// <summary>
		/// Sort combo index for the received-list view, mapped to column pairs in fillDocsIn.
		/// </summary>
		int sortByInToRecived;			// numer kolumny według której sortowane są doc in odebrane i xml do odbioru
		/// <summary>
		/// Direction for the received list, with the same meaning of 0 and 1 as sortTypeOutSent.
		/// </summary>
		int sortTypeInToRecived;		// kierunek sortwania 0 - malejaco 1 - rosnąco
		/// <summary>
		/// Sort combo index for the folder views. The incoming and outgoing folder views share it,
		/// and fillDocsDir maps it to columns.
		/// </summary>
		int sortByDirs;					// numer kolumny według której sortowane są doc in i out z katalogów
		/// <summary>
		/// Folder views start at 1, so their files are shown from the front of the sorted rows,
		/// while the other lists start at 0.
		/// </summary>
		int sortTypeDirs;				// kierunek sortwania 0 - malejaco 1 - rosnąco
		// odczytane parametry filtrowania w dokumentach na liscie
		String	filterDocNr;			// zmienna przechowuje numer dokumentu po którym filtrujemy
		/// <summary>
		/// Holds the date picker's text in its short display format. fillDocsOut and fillDocsIn
		/// parse it and pass it on as yyyy-MM-dd. After buttonFilterGo_Click, at most one of
		/// filterDocNr and filterDocDate is non-null.
		/// </summary>
		String	filterDocDate;			// zmienna przechowuje date dokumentu po którym filtrujemy
		// dane na temat logów
		String	fNameE;					// nazwa pliku błędów
		/// <summary>
		/// Index chosen in comboBoxFilterType for the error log (0 to 3). fillLogsList shows a line
		/// when its level value from ECLogger.logLevels is not above this index. fNameE is the
		/// chosen file, or null, in which case the first file in the combo is used.
		/// </summary>
		int		fTypeE;					// TEST, INFO, WARNING, ERROR, DEBUG
		/// <summary>
		/// Chosen file and level index for the activity log, used the same way as the error log
		/// pair.
		/// </summary>
		String	fNameA;					// nazwa pliku aktywności
		int		fTypeA;					// TEST, INFO, WARNING, ERROR, DEBUG
		/// <summary>
		/// Chosen file and level index for the customer log, used the same way as the error log
		/// pair.
		/// </summary>
		String	fNameC;					// nazwa pliku błędów kontrahentów
		int		fTypeC;					// TEST, INFO, WARNING, ERROR, DEBUG
		// dane do przeszukiwania archiwum
		bool archSearchNow;				// flaga aktywnego przeszukiwania archiwum
		/// <summary>
		/// buttonArchFilterGo_Click captures the archive criteria and the fill workers read them.
		/// archDocNr is null when its box is unticked or the text is blank. archSearchNow asks the
		/// next fill for exactly one archive query.
		/// </summary>
		String archDocNr;				// numer którego szukamy w archiwum
		/// <summary>
		/// Document date range, or both null when that criterion is off. The picker handlers keep
		/// "from" no later than "to".
		/// </summary>
		String archDocDateFrom;			// przedzial dat od - do określający przedział dat dokumentów, w którym szukamy
		String archDocDateTo;			// przedzial dat od - do określający przedział dat dokumentów, w którym szukamy
		/// <summary>
		/// Status-change range as yyyy-MM-dd. The fill workers append " 00:00:00" and " 23:59:59",
		/// so both end days are fully included.
		/// </summary>
		String archDocSendReceiveDateFrom;	// przedzial dat od - do określający przedział dat zmiany statusu dokumentu, w którym szukamy
		String archDocSendReceiveDateTo;	// przedzial dat od - do określający przedział dat zmiany statusu dokumentu, w którym szukamy
		//Informacja na temat stanu tłumaczenia
		private CustomResources rm = null;
		//Default parent
		private ECAppMain parent = null;
		/// <summary>
		/// 1 while fillLogsList is following a file, 0 after it stopped or was stopped.
		/// buttonThreadControl_Click reads it to choose between stopping and restarting, and the
		/// button's hint text follows it.
		/// </summary>
		private int flagThreadControl = 1;
		private System.ComponentModel.Container components = null;
		private MainMenu mainMenu1;
        private MenuItem menuItemFile;
        private MenuItem menuItemHide;
        private MenuItem menuItemHelp;
        private MenuItem menuItemAbout;
        private MenuItem menuItemRelationsList;
        private MenuItem menuItemErrorsList;
        private MenuItem menuItemActivitiesList;
        private StatusBar statusBarMain;
        private StatusBarPanel statusBarPanelInfo;
        private StatusBarPanel statusBarPanelStatus;
        private MenuItem menuItemView;
        private Panel panelRelations;
        private Panel panelLogs;
        private ListView listViewRelations;
        private Splitter splitterRelations;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private Panel panel1;
        private ListView listViewDocsIN;
        private ColumnHeader columnHeader31;
        private ColumnHeader columnHeader32;
        private ColumnHeader columnHeader33;
        private ColumnHeader columnHeader34;
        private ColumnHeader columnHeader35;
        private ColumnHeader columnHeader36;
        private ColumnHeader columnHeader37;
        private ColumnHeader columnHeader38;
        private ColumnHeader columnHeader39;
        private ColumnHeader columnHeader40;
        private ColumnHeader columnHeader41;
        private ListView listViewDocsOUT;
        private ColumnHeader columnHeader42;
        private ColumnHeader columnHeader43;
        private ColumnHeader columnHeader44;
        private ColumnHeader columnHeader45;
        private ColumnHeader columnHeader46;
        private ColumnHeader columnHeader47;
        private ColumnHeader columnHeader48;
        private ColumnHeader columnHeader49;
        private ColumnHeader columnHeader50;
        private ColumnHeader columnHeader51;
        private ColumnHeader columnHeader52;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        /// <summary>
        /// Zero-sized button that is still part of the form; its Click goes to Hide_Click.
        /// </summary>
        private Button buttonTemp;
        private ColumnHeader columnHeader11;
        private Label labelInfo;
        /// <summary>
        /// Switches an outgoing relation between sent entries and files waiting to be sent. Its
        /// caption names the other list, the one it switches to.
        /// </summary>
        private Button buttonChangeList;
        private ListView listViewFolderView;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader17;
        private MenuItem menuItemClientList;
        private MenuItem menuItem1;
        private Label labelInfo2;
        /// <summary>
        /// Page selector. Each entry is a row range such as "1-50", and the fill workers rebuild
        /// the entries after every load.
        /// </summary>
        private ComboBox comboBoxGroup;
        private MenuItem menuIteMRefreshView;
        private Panel panel2;
        /// <summary>
        /// Log files of the current log kind, refilled by fillLogsList; item 0 is the file the
        /// reader follows continuously.
        /// </summary>
        private ComboBox comboBoxFiles;
        private Label labelInfoLogs;
        private Label label1;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader18;
        private ColumnHeader columnHeader19;
        private ColumnHeader columnHeader20;
        private ListView listViewLogs;
        /// <summary>
        /// Four level choices, each including the ones before it. The selected index is compared
        /// with each line's level value.
        /// </summary>
        private ComboBox comboBoxFilterType;
        private Button buttonThreadControl;
        private Label labelThreadControl;
        private MenuItem menuItemRunAll;
        private Button buttonAddFiles;
        private OpenFileDialog openFileDialog;
        private Label label2;
        private ColumnHeader columnHeader21;
        private ColumnHeader columnHeader22;
        private Label labelSort1;
        /// <summary>
        /// fillDocumentsList replaces its entries on every view switch, so the same index means
        /// different columns in different views.
        /// </summary>
        private ComboBox comboBoxSort;
        private Label labelSort2;
        private Panel panelSort;
        private Panel panelFilter;
        private Label label3;
        private Button buttonSortType;
        private Button buttonSort;
        private Button buttonFilter;
        private MenuItem menuItemSort;
        private MenuItem menuItemFilter;
        private MenuItem menuItemMELRENEX;
        private MenuItem menuItemOperations;
        private Label label5;
        private TextBox textBoxFilterDocNr;
        private DateTimePicker dateTimePickerFilterDocDate;
        private Button buttonFilterGo;
        private Label label4;
        private CheckBox checkBoxFilterDocNr;
        private CheckBox checkBoxFilterDocDate;
        private MenuItem menuItemArchive;
        private Label label6;
        private Panel panelFilterArch;
        private CheckBox checkBoxArchDocNr;
        private CheckBox checkBoxArchDocDate;
        private DateTimePicker dateTimePickerArchDocDateFrom;
        private TextBox textBoxArchDocNr;
        private DateTimePicker dateTimePickerArchDocDateTo;
        private DateTimePicker dateTimePickerArchDocSendReceiveDateFrom;
        private CheckBox checkBoxArchDocSendReceiveDate;
        private DateTimePicker dateTimePickerArchDocSendReceiveDateTo;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Button buttonArchFilterGo;

        public MainMenu MainMenu1
        {
            get { return mainMenu1; }
        }
		/// <summary>
		/// Order matters here. parent must be set before anything calls fillDocumentsList, which
		/// reads parent.Culture. rm must be assigned before the two translation passes, which read
		/// every caption from it. The final calls show the relations and, with nothing selected
		/// yet, the start hint.
		/// </summary>
		public DataForm(ECMain ec1, ECAppMain ap, CustomResources p_rm)
		{
			parent = ap;
			//
			// Required for Windows Form Designer support
			// Wymagane dla obsługi projektanta okien
			//
			InitializeComponent();
			rm = p_rm;
			// Replaces column headers, the title and every control caption with resource texts
			// keyed by DataForm.<controlName>.Text.
			this.iterateThroughControls(this.Controls);
			// Must run only once per form. It records each menu item under a key built from its
			// designer text, and a second call would hit duplicate keys.
			this.menuIterate(this.mainMenu1);

			// Turns the close box into hide, so the form and its state stay alive.
			this.Closing += new CancelEventHandler(this.CloseButtonHandler);

			//Odniesienie do obiektu inicjującego
			ec = ec1;
			//Zmienne oddzielnego wątku wyświetlającego listę dokumentów
			docList = null;
			// Start state: sent and received lists shown, first page, and a sort on the first
			// fill.
			sortChange = true;
			outSent = true;
			inReceived = true;
			dirName = null;
			from = 0;
			sortByOutSent = 0;
			sortTypeOutSent = 0;
			sortByInToRecived = 0;
			sortTypeInToRecived = 0;
			sortByDirs = 0;
			// Folder views start ascending (1); all other lists start descending (0).
			sortTypeDirs = 1;
			//Filterowanie
			filterDocNr = null;
			filterDocDate = null;
			//Zmienne do przeszukiwania logów
			fNameE = null;
			// Index 2 is "INFO, WARNING, ERROR" in comboBoxFilterType's designer items.
			fTypeE = 2;
			fNameA = null;
			fTypeA = 2;
			fNameC = null;
			fTypeC = 2;
			//Archiwum
			archSearchNow = false;
			archDocNr = null;
			archDocDateFrom = null;
			archDocDateTo = null;
			archDocSendReceiveDateFrom = null;
			archDocSendReceiveDateTo = null;
			//Ustawienia wyglądu panelu wyświetlającego relacje
			panelRelations.Dock = DockStyle.Fill;
			//Ustawienia wyglądu panelu wyświetlającego logi
			panelLogs.Dock = DockStyle.Fill;
			//Ustawienia wyglądu panelu wyświetlającego dokumenty z katalogu
			listViewFolderView.Dock = DockStyle.Fill;
			//Ustawienia wyglądu panelu wyświetlającego dokumenty OUT wysłane w ecodzie
			listViewDocsOUT.Dock = DockStyle.Fill;
			//Ustawienia wyglądu panelu wyświetlającego dokumenty IN odebrane w ecodzie
			listViewDocsIN.Dock = DockStyle.Fill;
			//Ustawienia domyślne comboboxa filtrowania błędów
			comboBoxFilterType.SelectedIndex=3;

			//Wypełnienie listy relacji
			this.fillRelationsList();
			//Wypełnienie listy dokumentów
			this.fillDocumentsList();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Stops the log worker first. Any error from Abort is ignored, so disposal continues.
			if(logList != null) {
				try {
					logList.Abort();
					logList = null;
				} catch (Exception) {}
			}
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DataForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItemHide = new System.Windows.Forms.MenuItem();
            this.menuItemView = new System.Windows.Forms.MenuItem();
            this.menuItemRelationsList = new System.Windows.Forms.MenuItem();
            this.menuItemActivitiesList = new System.Windows.Forms.MenuItem();
            this.menuItemErrorsList = new System.Windows.Forms.MenuItem();
            this.menuItemClientList = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemArchive = new System.Windows.Forms.MenuItem();
            this.menuIteMRefreshView = new System.Windows.Forms.MenuItem();
            this.menuItemOperations = new System.Windows.Forms.MenuItem();
            this.menuItemSort = new System.Windows.Forms.MenuItem();
            this.menuItemFilter = new System.Windows.Forms.MenuItem();
            this.menuItemMELRENEX = new System.Windows.Forms.MenuItem();
            this.menuItemRunAll = new System.Windows.Forms.MenuItem();
            this.menuItemHelp = new System.Windows.Forms.MenuItem();
            this.menuItemAbout = new System.Windows.Forms.MenuItem();
            this.statusBarMain = new System.Windows.Forms.StatusBar();
            this.statusBarPanelInfo = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanelStatus = new System.Windows.Forms.StatusBarPanel();
            this.panelRelations = new System.Windows.Forms.Panel();
            this.listViewFolderView = new System.Windows.Forms.ListView();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.listViewDocsOUT = new System.Windows.Forms.ListView();
            this.columnHeader42 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader43 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader44 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader45 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader46 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader47 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader48 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader49 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader50 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader51 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader52 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.listViewDocsIN = new System.Windows.Forms.ListView();
            this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader32 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader33 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader35 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader36 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader37 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader38 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader39 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader40 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader41 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonSort = new System.Windows.Forms.Button();
            this.buttonFilter = new System.Windows.Forms.Button();
            this.buttonAddFiles = new System.Windows.Forms.Button();
            this.comboBoxGroup = new System.Windows.Forms.ComboBox();
            this.labelInfo2 = new System.Windows.Forms.Label();
            this.buttonChangeList = new System.Windows.Forms.Button();
            this.labelInfo = new System.Windows.Forms.Label();
            this.splitterRelations = new System.Windows.Forms.Splitter();
            this.listViewRelations = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.panelLogs = new System.Windows.Forms.Panel();
            this.listViewLogs = new System.Windows.Forms.ListView();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.labelThreadControl = new System.Windows.Forms.Label();
            this.buttonThreadControl = new System.Windows.Forms.Button();
            this.comboBoxFilterType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelInfoLogs = new System.Windows.Forms.Label();
            this.comboBoxFiles = new System.Windows.Forms.ComboBox();
            this.buttonTemp = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.panelSort = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonSortType = new System.Windows.Forms.Button();
            this.labelSort2 = new System.Windows.Forms.Label();
            this.comboBoxSort = new System.Windows.Forms.ComboBox();
            this.labelSort1 = new System.Windows.Forms.Label();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.checkBoxFilterDocDate = new System.Windows.Forms.CheckBox();
            this.checkBoxFilterDocNr = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonFilterGo = new System.Windows.Forms.Button();
            this.dateTimePickerFilterDocDate = new System.Windows.Forms.DateTimePicker();
            this.textBoxFilterDocNr = new System.Windows.Forms.TextBox();
            this.panelFilterArch = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBoxArchDocSendReceiveDate = new System.Windows.Forms.CheckBox();
            this.dateTimePickerArchDocSendReceiveDateTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerArchDocSendReceiveDateFrom = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerArchDocDateTo = new System.Windows.Forms.DateTimePicker();
            this.checkBoxArchDocDate = new System.Windows.Forms.CheckBox();
            this.checkBoxArchDocNr = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonArchFilterGo = new System.Windows.Forms.Button();
            this.dateTimePickerArchDocDateFrom = new System.Windows.Forms.DateTimePicker();
            this.textBoxArchDocNr = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelStatus)).BeginInit();
            this.panelRelations.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelLogs.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelSort.SuspendLayout();
            this.panelFilter.SuspendLayout();
            this.panelFilterArch.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile,
            this.menuItemView,
            this.menuItemOperations,
            this.menuItemMELRENEX,
            this.menuItemHelp});
            // 
            // menuItemFile
            // 
            this.menuItemFile.Index = 0;
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHide});
            this.menuItemFile.Text = "File";
            this.menuItemFile.Select += new System.EventHandler(this.clearStatusBar);
            // 
            // menuItemHide
            // 
            this.menuItemHide.Index = 0;
            this.menuItemHide.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            this.menuItemHide.Text = "Hide the window";
            this.menuItemHide.Click += new System.EventHandler(this.menuItemHide_Click);
            this.menuItemHide.Select += new System.EventHandler(this.menuItemHide_Select);
            // 
            // menuItemView
            // 
            this.menuItemView.Index = 1;
            this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemRelationsList,
            this.menuItemActivitiesList,
            this.menuItemErrorsList,
            this.menuItemClientList,
            this.menuItem1,
            this.menuItemArchive,
            this.menuIteMRefreshView});
            this.menuItemView.Text = "View";
            this.menuItemView.Click += new System.EventHandler(this.menuItemView_Click);
            this.menuItemView.Select += new System.EventHandler(this.clearStatusBar);
            // 
            // menuItemRelationsList
            // 
            this.menuItemRelationsList.Checked = true;
            this.menuItemRelationsList.Index = 0;
            this.menuItemRelationsList.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            this.menuItemRelationsList.Text = "List of relations";
            this.menuItemRelationsList.Click += new System.EventHandler(this.menuItemRelationsList_Click);
            this.menuItemRelationsList.Select += new System.EventHandler(this.menuItemRelationsList_Select);
            // 
            // menuItemActivitiesList
            // 
            this.menuItemActivitiesList.Index = 1;
            this.menuItemActivitiesList.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.menuItemActivitiesList.Text = "Operation log";
            this.menuItemActivitiesList.Click += new System.EventHandler(this.menuItemActivitiesList_Click);
            this.menuItemActivitiesList.Select += new System.EventHandler(this.menuItemActivitiesList_Select);
            // 
            // menuItemErrorsList
            // 
            this.menuItemErrorsList.Index = 2;
            this.menuItemErrorsList.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
            this.menuItemErrorsList.Text = "Error log";
            this.menuItemErrorsList.Click += new System.EventHandler(this.menuItemErrorsList_Click);
            this.menuItemErrorsList.Select += new System.EventHandler(this.menuItemErrorsList_Select);
            // 
            // menuItemClientList
            // 
            this.menuItemClientList.Index = 3;
            this.menuItemClientList.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.menuItemClientList.Text = "Customer error log";
            this.menuItemClientList.Click += new System.EventHandler(this.menuItemClientList_Click);
            this.menuItemClientList.Select += new System.EventHandler(this.menuItemClientList_Select);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 4;
            this.menuItem1.Text = "-";
            this.menuItem1.Select += new System.EventHandler(this.clearStatusBar);
            // 
            // menuItemArchive
            // 
            this.menuItemArchive.Index = 5;
            this.menuItemArchive.Text = "Search archive";
            this.menuItemArchive.Click += new System.EventHandler(this.menuItemArchive_Click);
            // 
            // menuIteMRefreshView
            // 
            this.menuIteMRefreshView.Index = 6;
            this.menuIteMRefreshView.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.menuIteMRefreshView.Text = "Refresh";
            this.menuIteMRefreshView.Click += new System.EventHandler(this.menuIteMRefreshView_Click);
            this.menuIteMRefreshView.Select += new System.EventHandler(this.menuIteMRefreshView_Select);
            // 
            // menuItemOperations
            // 
            this.menuItemOperations.Index = 2;
            this.menuItemOperations.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSort,
            this.menuItemFilter});
            this.menuItemOperations.Text = "Operations";
            this.menuItemOperations.Select += new System.EventHandler(this.clearStatusBar);
            // 
            // menuItemSort
            // 
            this.menuItemSort.Index = 0;
            this.menuItemSort.Text = "Sort documents";
            this.menuItemSort.Click += new System.EventHandler(this.buttonSort_Click);
            this.menuItemSort.Select += new System.EventHandler(this.buttonSort_MouseEnter);
            // 
            // menuItemFilter
            // 
            this.menuItemFilter.Index = 1;
            this.menuItemFilter.Text = "Find documents";
            this.menuItemFilter.Click += new System.EventHandler(this.buttonFilter_Click);
            this.menuItemFilter.Select += new System.EventHandler(this.buttonFilter_MouseEnter);
            // 
            // menuItemMELRENEX
            // 
            this.menuItemMELRENEX.Index = 3;
            this.menuItemMELRENEX.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemRunAll});
            this.menuItemMELRENEX.Text = "MELRENEX";
            this.menuItemMELRENEX.Select += new System.EventHandler(this.clearStatusBar);
            // 
            // menuItemRunAll
            // 
            this.menuItemRunAll.Index = 0;
            this.menuItemRunAll.Text = "Send and receive all";
            this.menuItemRunAll.Click += new System.EventHandler(this.menuItemRunAll_Click);
            this.menuItemRunAll.Select += new System.EventHandler(this.menuItemRunAll_Select);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.Index = 4;
            this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAbout});
            this.menuItemHelp.Text = "Help";
            this.menuItemHelp.Select += new System.EventHandler(this.clearStatusBar);
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.Index = 0;
            this.menuItemAbout.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
            this.menuItemAbout.Text = "About program";
            this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            this.menuItemAbout.Select += new System.EventHandler(this.menuItemAbout_Select);
            // 
            // statusBarMain
            // 
            this.statusBarMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.statusBarMain.Location = new System.Drawing.Point(0, 449);
            this.statusBarMain.Name = "statusBarMain";
            this.statusBarMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanelInfo,
            this.statusBarPanelStatus});
            this.statusBarMain.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusBarMain.ShowPanels = true;
            this.statusBarMain.Size = new System.Drawing.Size(712, 24);
            this.statusBarMain.TabIndex = 0;
            this.statusBarMain.MouseEnter += new System.EventHandler(this.clearStatusBar);
            // 
            // statusBarPanelInfo
            // 
            this.statusBarPanelInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanelInfo.Text = "MELRENEX Connector 2";
            this.statusBarPanelInfo.Width = 516;
            // 
            // statusBarPanelStatus
            // 
            this.statusBarPanelStatus.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.statusBarPanelStatus.Text = "Zatrzymany";
            this.statusBarPanelStatus.Width = 180;
            // 
            // panelRelations
            // 
            this.panelRelations.Controls.Add(this.listViewFolderView);
            this.panelRelations.Controls.Add(this.listViewDocsOUT);
            this.panelRelations.Controls.Add(this.listViewDocsIN);
            this.panelRelations.Controls.Add(this.panel1);
            this.panelRelations.Controls.Add(this.splitterRelations);
            this.panelRelations.Controls.Add(this.listViewRelations);
            this.panelRelations.Location = new System.Drawing.Point(0, 0);
            this.panelRelations.Name = "panelRelations";
            this.panelRelations.Size = new System.Drawing.Size(690, 208);
            this.panelRelations.TabIndex = 1;
            this.panelRelations.MouseEnter += new System.EventHandler(this.clearStatusBar);
            // 
            // listViewFolderView
            // 
            this.listViewFolderView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader17});
            this.listViewFolderView.FullRowSelect = true;
            this.listViewFolderView.GridLines = true;
            this.listViewFolderView.Location = new System.Drawing.Point(288, 144);
            this.listViewFolderView.Name = "listViewFolderView";
            this.listViewFolderView.Size = new System.Drawing.Size(120, 56);
            this.listViewFolderView.TabIndex = 3;
            this.listViewFolderView.View = System.Windows.Forms.View.Details;
            this.listViewFolderView.Visible = false;
            this.listViewFolderView.DoubleClick += new System.EventHandler(this.listViewFolderView_DoubleClick);
            this.listViewFolderView.MouseEnter += new System.EventHandler(this.listViewFolderView_MouseEnter);
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Nazwa";
            this.columnHeader12.Width = 250;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Rozmiar";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader13.Width = 80;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Data utworzenia";
            this.columnHeader15.Width = 120;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Data modyfikacji";
            this.columnHeader16.Width = 120;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Status";
            this.columnHeader17.Width = 100;
            // 
            // listViewDocsOUT
            // 
            this.listViewDocsOUT.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader42,
            this.columnHeader43,
            this.columnHeader44,
            this.columnHeader45,
            this.columnHeader46,
            this.columnHeader47,
            this.columnHeader48,
            this.columnHeader49,
            this.columnHeader50,
            this.columnHeader21,
            this.columnHeader51,
            this.columnHeader52,
            this.columnHeader9,
            this.columnHeader10});
            this.listViewDocsOUT.FullRowSelect = true;
            this.listViewDocsOUT.GridLines = true;
            this.listViewDocsOUT.HideSelection = false;
            this.listViewDocsOUT.Location = new System.Drawing.Point(8, 144);
            this.listViewDocsOUT.Name = "listViewDocsOUT";
            this.listViewDocsOUT.Size = new System.Drawing.Size(136, 56);
            this.listViewDocsOUT.TabIndex = 3;
            this.listViewDocsOUT.View = System.Windows.Forms.View.Details;
            this.listViewDocsOUT.Visible = false;
            this.listViewDocsOUT.DoubleClick += new System.EventHandler(this.listViewDocsOUT_DoubleClick);
            this.listViewDocsOUT.MouseEnter += new System.EventHandler(this.listViewDocsOUT_MouseEnter);
            // 
            // columnHeader42
            // 
            this.columnHeader42.Text = "Typ / Nazwa";
            this.columnHeader42.Width = 80;
            // 
            // columnHeader43
            // 
            this.columnHeader43.Text = "ILN";
            this.columnHeader43.Width = 100;
            // 
            // columnHeader44
            // 
            this.columnHeader44.Text = "Wersja";
            this.columnHeader44.Width = 80;
            // 
            // columnHeader45
            // 
            this.columnHeader45.Text = "Standard";
            // 
            // columnHeader46
            // 
            this.columnHeader46.Text = "Test";
            this.columnHeader46.Width = 40;
            // 
            // columnHeader47
            // 
            this.columnHeader47.Text = "Numer";
            this.columnHeader47.Width = 100;
            // 
            // columnHeader48
            // 
            this.columnHeader48.Text = "Data";
            this.columnHeader48.Width = 80;
            // 
            // columnHeader49
            // 
            this.columnHeader49.Text = "Status";
            this.columnHeader49.Width = 100;
            // 
            // columnHeader50
            // 
            this.columnHeader50.Text = "Opis statusu";
            this.columnHeader50.Width = 200;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "Data zmiany statusu";
            this.columnHeader21.Width = 120;
            // 
            // columnHeader51
            // 
            this.columnHeader51.Text = "Data zatwierdzenia";
            this.columnHeader51.Width = 120;
            // 
            // columnHeader52
            // 
            this.columnHeader52.Text = "ID zatwierdzenia";
            this.columnHeader52.Width = 240;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Numer kontrolny";
            this.columnHeader9.Width = 100;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "ID";
            this.columnHeader10.Width = 240;
            // 
            // listViewDocsIN
            // 
            this.listViewDocsIN.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader31,
            this.columnHeader32,
            this.columnHeader33,
            this.columnHeader34,
            this.columnHeader35,
            this.columnHeader36,
            this.columnHeader37,
            this.columnHeader38,
            this.columnHeader39,
            this.columnHeader40,
            this.columnHeader41,
            this.columnHeader22});
            this.listViewDocsIN.FullRowSelect = true;
            this.listViewDocsIN.GridLines = true;
            this.listViewDocsIN.Location = new System.Drawing.Point(152, 144);
            this.listViewDocsIN.Name = "listViewDocsIN";
            this.listViewDocsIN.Size = new System.Drawing.Size(128, 56);
            this.listViewDocsIN.TabIndex = 3;
            this.listViewDocsIN.View = System.Windows.Forms.View.Details;
            this.listViewDocsIN.Visible = false;
            this.listViewDocsIN.DoubleClick += new System.EventHandler(this.listViewDocsIN_DoubleClick);
            this.listViewDocsIN.MouseEnter += new System.EventHandler(this.listViewDocsIN_MouseEnter);
            // 
            // columnHeader31
            // 
            this.columnHeader31.Text = "Typ / Nazwa";
            this.columnHeader31.Width = 80;
            // 
            // columnHeader32
            // 
            this.columnHeader32.Text = "ILN";
            this.columnHeader32.Width = 100;
            // 
            // columnHeader33
            // 
            this.columnHeader33.Text = "Wersja";
            this.columnHeader33.Width = 80;
            // 
            // columnHeader34
            // 
            this.columnHeader34.Text = "Standard";
            // 
            // columnHeader35
            // 
            this.columnHeader35.Text = "Test";
            this.columnHeader35.Width = 40;
            // 
            // columnHeader36
            // 
            this.columnHeader36.Text = "Numer";
            this.columnHeader36.Width = 100;
            // 
            // columnHeader37
            // 
            this.columnHeader37.Text = "Data";
            this.columnHeader37.Width = 80;
            // 
            // columnHeader38
            // 
            this.columnHeader38.Text = "Status";
            this.columnHeader38.Width = 80;
            // 
            // columnHeader39
            // 
            this.columnHeader39.Text = "Numer Kontrolny";
            this.columnHeader39.Width = 100;
            // 
            // columnHeader40
            // 
            this.columnHeader40.Text = "Data otrzymania";
            this.columnHeader40.Width = 120;
            // 
            // columnHeader41
            // 
            this.columnHeader41.Text = "ID";
            this.columnHeader41.Width = 240;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "Nazwa pliku";
            this.columnHeader22.Width = 200;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonSort);
            this.panel1.Controls.Add(this.buttonFilter);
            this.panel1.Controls.Add(this.buttonAddFiles);
            this.panel1.Controls.Add(this.comboBoxGroup);
            this.panel1.Controls.Add(this.labelInfo2);
            this.panel1.Controls.Add(this.buttonChangeList);
            this.panel1.Controls.Add(this.labelInfo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(690, 48);
            this.panel1.TabIndex = 9;
            this.panel1.MouseEnter += new System.EventHandler(this.clearStatusBar);
            // 
            // buttonSort
            // 
            this.buttonSort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSort.Location = new System.Drawing.Point(530, 2);
            this.buttonSort.Name = "buttonSort";
            this.buttonSort.Size = new System.Drawing.Size(80, 20);
            this.buttonSort.TabIndex = 13;
            this.buttonSort.Text = "Sortuj";
            this.buttonSort.Visible = false;
            this.buttonSort.Click += new System.EventHandler(this.buttonSort_Click);
            this.buttonSort.MouseEnter += new System.EventHandler(this.buttonSort_MouseEnter);
            // 
            // buttonFilter
            // 
            this.buttonFilter.Location = new System.Drawing.Point(610, 2);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Size = new System.Drawing.Size(80, 20);
            this.buttonFilter.TabIndex = 12;
            this.buttonFilter.Text = "Znajdź";
            this.buttonFilter.Visible = false;
            this.buttonFilter.Click += new System.EventHandler(this.buttonFilter_Click);
            this.buttonFilter.MouseEnter += new System.EventHandler(this.buttonFilter_MouseEnter);
            // 
            // buttonAddFiles
            // 
            this.buttonAddFiles.Location = new System.Drawing.Point(2, 26);
            this.buttonAddFiles.Name = "buttonAddFiles";
            this.buttonAddFiles.Size = new System.Drawing.Size(174, 20);
            this.buttonAddFiles.TabIndex = 8;
            this.buttonAddFiles.Text = "Dodaj plik";
            this.buttonAddFiles.Visible = false;
            this.buttonAddFiles.Click += new System.EventHandler(this.buttonAddFiles_Click);
            this.buttonAddFiles.MouseEnter += new System.EventHandler(this.buttonAddFiles_MouseEnter);
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.Location = new System.Drawing.Point(448, 0);
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.Size = new System.Drawing.Size(80, 21);
            this.comboBoxGroup.TabIndex = 2;
            this.comboBoxGroup.MouseEnter += new System.EventHandler(this.comboBoxGroup_MouseEnter);
            this.comboBoxGroup.SelectionChangeCommitted += new System.EventHandler(this.comboBoxGroup_SelectionChangeCommitted);
            // 
            // labelInfo2
            // 
            this.labelInfo2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelInfo2.Location = new System.Drawing.Point(184, 2);
            this.labelInfo2.Name = "labelInfo2";
            this.labelInfo2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelInfo2.Size = new System.Drawing.Size(264, 20);
            this.labelInfo2.TabIndex = 3;
            this.labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelInfo2.MouseEnter += new System.EventHandler(this.clearStatusBar);
            // 
            // buttonChangeList
            // 
            this.buttonChangeList.Location = new System.Drawing.Point(2, 2);
            this.buttonChangeList.Name = "buttonChangeList";
            this.buttonChangeList.Size = new System.Drawing.Size(174, 20);
            this.buttonChangeList.TabIndex = 1;
            this.buttonChangeList.Text = "Wysłane";
            this.buttonChangeList.Visible = false;
            this.buttonChangeList.Click += new System.EventHandler(this.buttonChangeList_Click);
            this.buttonChangeList.MouseEnter += new System.EventHandler(this.buttonChangeList_MouseEnter);
            // 
            // labelInfo
            // 
            this.labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelInfo.Location = new System.Drawing.Point(184, 24);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(488, 20);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "Żadna relacja nie została wybrana";
            this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelInfo.MouseEnter += new System.EventHandler(this.labelInfo_MouseEnter);
            // 
            // splitterRelations
            // 
            this.splitterRelations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitterRelations.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterRelations.Location = new System.Drawing.Point(0, 68);
            this.splitterRelations.MinExtra = 68;
            this.splitterRelations.MinSize = 80;
            this.splitterRelations.Name = "splitterRelations";
            this.splitterRelations.Size = new System.Drawing.Size(690, 5);
            this.splitterRelations.TabIndex = 6;
            this.splitterRelations.TabStop = false;
            this.splitterRelations.LocationChanged += new System.EventHandler(this.splitterRelations_LocationChanged);
            // 
            // listViewRelations
            // 
            this.listViewRelations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader11});
            this.listViewRelations.Dock = System.Windows.Forms.DockStyle.Top;
            this.listViewRelations.ForeColor = System.Drawing.SystemColors.WindowText;
            this.listViewRelations.FullRowSelect = true;
            this.listViewRelations.GridLines = true;
            this.listViewRelations.HideSelection = false;
            this.listViewRelations.Location = new System.Drawing.Point(0, 0);
            this.listViewRelations.MultiSelect = false;
            this.listViewRelations.Name = "listViewRelations";
            this.listViewRelations.Size = new System.Drawing.Size(690, 68);
            this.listViewRelations.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewRelations.TabIndex = 0;
            this.listViewRelations.View = System.Windows.Forms.View.Details;
            this.listViewRelations.DoubleClick += new System.EventHandler(this.listViewRelations_DoubleClick);
            this.listViewRelations.MouseEnter += new System.EventHandler(this.listViewRelations_MouseEnter);
            this.listViewRelations.MouseLeave += new System.EventHandler(this.clearStatusBar);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Opis";
            this.columnHeader1.Width = 300;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "ILN";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Kierunek";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Typ";
            this.columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Wersja";
            this.columnHeader5.Width = 80;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Standard";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Test";
            this.columnHeader7.Width = 40;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "ID";
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Katalog";
            this.columnHeader11.Width = 300;
            // 
            // panelLogs
            // 
            this.panelLogs.Controls.Add(this.listViewLogs);
            this.panelLogs.Controls.Add(this.panel2);
            this.panelLogs.Location = new System.Drawing.Point(8, 216);
            this.panelLogs.Name = "panelLogs";
            this.panelLogs.Size = new System.Drawing.Size(680, 208);
            this.panelLogs.TabIndex = 3;
            this.panelLogs.Visible = false;
            // 
            // listViewLogs
            // 
            this.listViewLogs.AllowColumnReorder = true;
            this.listViewLogs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader14,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader20});
            this.listViewLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewLogs.ForeColor = System.Drawing.SystemColors.WindowText;
            this.listViewLogs.FullRowSelect = true;
            this.listViewLogs.GridLines = true;
            this.listViewLogs.Location = new System.Drawing.Point(0, 24);
            this.listViewLogs.Name = "listViewLogs";
            this.listViewLogs.Size = new System.Drawing.Size(680, 184);
            this.listViewLogs.TabIndex = 6;
            this.listViewLogs.View = System.Windows.Forms.View.Details;
            this.listViewLogs.MouseEnter += new System.EventHandler(this.clearStatusBar);
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Data";
            this.columnHeader14.Width = 130;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Typ błędu";
            this.columnHeader18.Width = 65;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Wysłane przez";
            this.columnHeader19.Width = 150;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "Treść";
            this.columnHeader20.Width = 2000;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.labelThreadControl);
            this.panel2.Controls.Add(this.buttonThreadControl);
            this.panel2.Controls.Add(this.comboBoxFilterType);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.labelInfoLogs);
            this.panel2.Controls.Add(this.comboBoxFiles);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(680, 24);
            this.panel2.TabIndex = 0;
            this.panel2.MouseEnter += new System.EventHandler(this.clearStatusBar);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(112, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 20);
            this.label2.TabIndex = 12;
            this.label2.Text = "Plik:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelThreadControl
            // 
            this.labelThreadControl.Location = new System.Drawing.Point(480, 2);
            this.labelThreadControl.Name = "labelThreadControl";
            this.labelThreadControl.Size = new System.Drawing.Size(143, 20);
            this.labelThreadControl.TabIndex = 11;
            this.labelThreadControl.Text = "Odświeżanie automatyczne";
            this.labelThreadControl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelThreadControl.MouseEnter += new System.EventHandler(this.clearStatusBar);
            // 
            // buttonThreadControl
            // 
            this.buttonThreadControl.Location = new System.Drawing.Point(640, 0);
            this.buttonThreadControl.Name = "buttonThreadControl";
            this.buttonThreadControl.Size = new System.Drawing.Size(60, 20);
            this.buttonThreadControl.TabIndex = 10;
            this.buttonThreadControl.Text = "Stop";
            this.buttonThreadControl.Click += new System.EventHandler(this.buttonThreadControl_Click);
            this.buttonThreadControl.MouseEnter += new System.EventHandler(this.buttonThreadControl_MouseEnter);
            // 
            // comboBoxFilterType
            // 
            this.comboBoxFilterType.DropDownWidth = 200;
            this.comboBoxFilterType.Items.AddRange(new object[] {
            "ERROR",
            "WARNING, ERROR",
            "INFO, WARNING, ERROR",
            "DEBUG, INFO, WARNING, ERROR"});
            this.comboBoxFilterType.Location = new System.Drawing.Point(368, 2);
            this.comboBoxFilterType.Name = "comboBoxFilterType";
            this.comboBoxFilterType.Size = new System.Drawing.Size(100, 21);
            this.comboBoxFilterType.TabIndex = 1;
            this.comboBoxFilterType.MouseEnter += new System.EventHandler(this.comboBoxFilterType_MouseEnter);
            this.comboBoxFilterType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFilterType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(304, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.TabIndex = 9;
            this.label1.Text = "Typ błędu: ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label1.MouseEnter += new System.EventHandler(this.clearStatusBar);
            // 
            // labelInfoLogs
            // 
            this.labelInfoLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelInfoLogs.Location = new System.Drawing.Point(0, 2);
            this.labelInfoLogs.Name = "labelInfoLogs";
            this.labelInfoLogs.Size = new System.Drawing.Size(120, 20);
            this.labelInfoLogs.TabIndex = 8;
            this.labelInfoLogs.Text = "Log błędów";
            this.labelInfoLogs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelInfoLogs.MouseEnter += new System.EventHandler(this.clearStatusBar);
            // 
            // comboBoxFiles
            // 
            this.comboBoxFiles.DropDownWidth = 200;
            this.comboBoxFiles.Location = new System.Drawing.Point(160, 2);
            this.comboBoxFiles.MaxDropDownItems = 15;
            this.comboBoxFiles.Name = "comboBoxFiles";
            this.comboBoxFiles.Size = new System.Drawing.Size(138, 21);
            this.comboBoxFiles.TabIndex = 0;
            this.comboBoxFiles.MouseEnter += new System.EventHandler(this.comboBoxFiles_MouseEnter);
            this.comboBoxFiles.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFiles_SelectionChangeCommitted);
            // 
            // buttonTemp
            // 
            this.buttonTemp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonTemp.Location = new System.Drawing.Point(584, 368);
            this.buttonTemp.Name = "buttonTemp";
            this.buttonTemp.Size = new System.Drawing.Size(0, 0);
            this.buttonTemp.TabIndex = 4;
            this.buttonTemp.Text = "button1";
            this.buttonTemp.Click += new System.EventHandler(this.Hide_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Multiselect = true;
            // 
            // panelSort
            // 
            this.panelSort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSort.Controls.Add(this.label5);
            this.panelSort.Controls.Add(this.label3);
            this.panelSort.Controls.Add(this.buttonSortType);
            this.panelSort.Controls.Add(this.labelSort2);
            this.panelSort.Controls.Add(this.comboBoxSort);
            this.panelSort.Controls.Add(this.labelSort1);
            this.panelSort.Location = new System.Drawing.Point(392, 97);
            this.panelSort.Name = "panelSort";
            this.panelSort.Size = new System.Drawing.Size(296, 110);
            this.panelSort.TabIndex = 10;
            this.panelSort.MouseEnter += new System.EventHandler(this.clearStatusBar);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label5.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.label5.Location = new System.Drawing.Point(8, 48);
            this.label5.Name = "label5";
            this.label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label5.Size = new System.Drawing.Size(80, 32);
            this.label5.TabIndex = 11;
            this.label5.Text = "kierunek: ";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.Location = new System.Drawing.Point(10, 5);
            this.label3.Name = "label3";
            this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label3.Size = new System.Drawing.Size(166, 20);
            this.label3.TabIndex = 10;
            this.label3.Text = "Sortuj:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonSortType
            // 
            this.buttonSortType.Location = new System.Drawing.Point(168, 80);
            this.buttonSortType.Name = "buttonSortType";
            this.buttonSortType.Size = new System.Drawing.Size(85, 20);
            this.buttonSortType.TabIndex = 9;
            this.buttonSortType.Text = "zmień";
            this.buttonSortType.Click += new System.EventHandler(this.buttonSortType_Click);
            this.buttonSortType.MouseEnter += new System.EventHandler(this.buttonSortType_MouseEnter);
            // 
            // labelSort2
            // 
            this.labelSort2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelSort2.Location = new System.Drawing.Point(96, 56);
            this.labelSort2.Name = "labelSort2";
            this.labelSort2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelSort2.Size = new System.Drawing.Size(160, 16);
            this.labelSort2.TabIndex = 8;
            this.labelSort2.Text = "malejąco";
            this.labelSort2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // comboBoxSort
            // 
            this.comboBoxSort.DropDownWidth = 220;
            this.comboBoxSort.Location = new System.Drawing.Point(80, 24);
            this.comboBoxSort.Name = "comboBoxSort";
            this.comboBoxSort.Size = new System.Drawing.Size(176, 21);
            this.comboBoxSort.TabIndex = 7;
            this.comboBoxSort.MouseEnter += new System.EventHandler(this.comboBoxSort_MouseEnter);
            this.comboBoxSort.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSort_SelectionChangeCommitted);
            // 
            // labelSort1
            // 
            this.labelSort1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelSort1.Location = new System.Drawing.Point(8, 24);
            this.labelSort1.Name = "labelSort1";
            this.labelSort1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelSort1.Size = new System.Drawing.Size(64, 20);
            this.labelSort1.TabIndex = 6;
            this.labelSort1.Text = "według: ";
            this.labelSort1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelFilter
            // 
            this.panelFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelFilter.Controls.Add(this.checkBoxFilterDocDate);
            this.panelFilter.Controls.Add(this.checkBoxFilterDocNr);
            this.panelFilter.Controls.Add(this.label4);
            this.panelFilter.Controls.Add(this.buttonFilterGo);
            this.panelFilter.Controls.Add(this.dateTimePickerFilterDocDate);
            this.panelFilter.Controls.Add(this.textBoxFilterDocNr);
            this.panelFilter.Location = new System.Drawing.Point(420, 97);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Size = new System.Drawing.Size(270, 110);
            this.panelFilter.TabIndex = 11;
            // 
            // checkBoxFilterDocDate
            // 
            this.checkBoxFilterDocDate.Location = new System.Drawing.Point(15, 55);
            this.checkBoxFilterDocDate.Name = "checkBoxFilterDocDate";
            this.checkBoxFilterDocDate.Size = new System.Drawing.Size(125, 20);
            this.checkBoxFilterDocDate.TabIndex = 9;
            this.checkBoxFilterDocDate.Text = "Daty dokumentu";
            this.checkBoxFilterDocDate.CheckedChanged += new System.EventHandler(this.checkBoxFilterDocDate_CheckedChanged);
            // 
            // checkBoxFilterDocNr
            // 
            this.checkBoxFilterDocNr.Location = new System.Drawing.Point(15, 30);
            this.checkBoxFilterDocNr.Name = "checkBoxFilterDocNr";
            this.checkBoxFilterDocNr.Size = new System.Drawing.Size(125, 20);
            this.checkBoxFilterDocNr.TabIndex = 8;
            this.checkBoxFilterDocNr.Text = "Numeru dokumentu";
            this.checkBoxFilterDocNr.CheckedChanged += new System.EventHandler(this.checkBoxFilterDocNr_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label4.Location = new System.Drawing.Point(8, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(256, 20);
            this.label4.TabIndex = 7;
            this.label4.Text = "Wyszukaj dokumenty według:";
            // 
            // buttonFilterGo
            // 
            this.buttonFilterGo.Location = new System.Drawing.Point(95, 80);
            this.buttonFilterGo.Name = "buttonFilterGo";
            this.buttonFilterGo.Size = new System.Drawing.Size(75, 20);
            this.buttonFilterGo.TabIndex = 4;
            this.buttonFilterGo.Text = "Znajdź";
            this.buttonFilterGo.Click += new System.EventHandler(this.buttonFilterGo_Click);
            // 
            // dateTimePickerFilterDocDate
            // 
            this.dateTimePickerFilterDocDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerFilterDocDate.Location = new System.Drawing.Point(150, 55);
            this.dateTimePickerFilterDocDate.Name = "dateTimePickerFilterDocDate";
            this.dateTimePickerFilterDocDate.Size = new System.Drawing.Size(105, 20);
            this.dateTimePickerFilterDocDate.TabIndex = 1;
            this.dateTimePickerFilterDocDate.Enter += new System.EventHandler(this.dateTimePickerFilterDocDate_Enter);
            // 
            // textBoxFilterDocNr
            // 
            this.textBoxFilterDocNr.Location = new System.Drawing.Point(150, 30);
            this.textBoxFilterDocNr.Name = "textBoxFilterDocNr";
            this.textBoxFilterDocNr.Size = new System.Drawing.Size(105, 20);
            this.textBoxFilterDocNr.TabIndex = 0;
            this.textBoxFilterDocNr.Text = "";
            this.textBoxFilterDocNr.Enter += new System.EventHandler(this.textBoxFilterDocNr_Enter);
            // 
            // panelFilterArch
            // 
            this.panelFilterArch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelFilterArch.Controls.Add(this.label10);
            this.panelFilterArch.Controls.Add(this.label9);
            this.panelFilterArch.Controls.Add(this.label8);
            this.panelFilterArch.Controls.Add(this.label7);
            this.panelFilterArch.Controls.Add(this.checkBoxArchDocSendReceiveDate);
            this.panelFilterArch.Controls.Add(this.dateTimePickerArchDocSendReceiveDateTo);
            this.panelFilterArch.Controls.Add(this.dateTimePickerArchDocSendReceiveDateFrom);
            this.panelFilterArch.Controls.Add(this.dateTimePickerArchDocDateTo);
            this.panelFilterArch.Controls.Add(this.checkBoxArchDocDate);
            this.panelFilterArch.Controls.Add(this.checkBoxArchDocNr);
            this.panelFilterArch.Controls.Add(this.label6);
            this.panelFilterArch.Controls.Add(this.buttonArchFilterGo);
            this.panelFilterArch.Controls.Add(this.dateTimePickerArchDocDateFrom);
            this.panelFilterArch.Controls.Add(this.textBoxArchDocNr);
            this.panelFilterArch.Location = new System.Drawing.Point(320, 97);
            this.panelFilterArch.Name = "panelFilterArch";
            this.panelFilterArch.Size = new System.Drawing.Size(368, 200);
            this.panelFilterArch.TabIndex = 13;
            this.panelFilterArch.Visible = false;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(192, 140);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 20);
            this.label10.TabIndex = 21;
            this.label10.Text = "do";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(192, 80);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 20);
            this.label9.TabIndex = 20;
            this.label9.Text = "do";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 80);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(54, 20);
            this.label8.TabIndex = 19;
            this.label8.Text = "od";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 140);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(54, 20);
            this.label7.TabIndex = 18;
            this.label7.Text = "od";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxArchDocSendReceiveDate
            // 
            this.checkBoxArchDocSendReceiveDate.Location = new System.Drawing.Point(16, 110);
            this.checkBoxArchDocSendReceiveDate.Name = "checkBoxArchDocSendReceiveDate";
            this.checkBoxArchDocSendReceiveDate.Size = new System.Drawing.Size(289, 30);
            this.checkBoxArchDocSendReceiveDate.TabIndex = 17;
            this.checkBoxArchDocSendReceiveDate.Text = "Daty wysłania/odebrania dokumentu z przedziału";
            // 
            // dateTimePickerArchDocSendReceiveDateTo
            // 
            this.dateTimePickerArchDocSendReceiveDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerArchDocSendReceiveDateTo.Location = new System.Drawing.Point(248, 140);
            this.dateTimePickerArchDocSendReceiveDateTo.Name = "dateTimePickerArchDocSendReceiveDateTo";
            this.dateTimePickerArchDocSendReceiveDateTo.Size = new System.Drawing.Size(105, 20);
            this.dateTimePickerArchDocSendReceiveDateTo.TabIndex = 16;
            this.dateTimePickerArchDocSendReceiveDateTo.Enter += new System.EventHandler(this.dateTimePickerArchDocSendReceiveDateTo_Enter);
            this.dateTimePickerArchDocSendReceiveDateTo.CloseUp += new System.EventHandler(this.dateTimePickerArchDocSendReceiveDateTo_TextChanged);
            this.dateTimePickerArchDocSendReceiveDateTo.Leave += new System.EventHandler(this.dateTimePickerArchDocSendReceiveDateTo_TextChanged);
            // 
            // dateTimePickerArchDocSendReceiveDateFrom
            // 
            this.dateTimePickerArchDocSendReceiveDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerArchDocSendReceiveDateFrom.Location = new System.Drawing.Point(64, 140);
            this.dateTimePickerArchDocSendReceiveDateFrom.Name = "dateTimePickerArchDocSendReceiveDateFrom";
            this.dateTimePickerArchDocSendReceiveDateFrom.Size = new System.Drawing.Size(125, 20);
            this.dateTimePickerArchDocSendReceiveDateFrom.TabIndex = 14;
            this.dateTimePickerArchDocSendReceiveDateFrom.Enter += new System.EventHandler(this.dateTimePickerArchDocSendReceiveDateFrom_Enter);
            this.dateTimePickerArchDocSendReceiveDateFrom.CloseUp += new System.EventHandler(this.dateTimePickerArchDocSendReceiveDateFrom_TextChanged);
            this.dateTimePickerArchDocSendReceiveDateFrom.Leave += new System.EventHandler(this.dateTimePickerArchDocSendReceiveDateFrom_TextChanged);
            // 
            // dateTimePickerArchDocDateTo
            // 
            this.dateTimePickerArchDocDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerArchDocDateTo.Location = new System.Drawing.Point(248, 80);
            this.dateTimePickerArchDocDateTo.Name = "dateTimePickerArchDocDateTo";
            this.dateTimePickerArchDocDateTo.Size = new System.Drawing.Size(105, 20);
            this.dateTimePickerArchDocDateTo.TabIndex = 10;
            this.dateTimePickerArchDocDateTo.Enter += new System.EventHandler(this.dateTimePickerArchDocDateTo_Enter);
            this.dateTimePickerArchDocDateTo.CloseUp += new System.EventHandler(this.dateTimePickerArchDocDateTo_TextChanged);
            this.dateTimePickerArchDocDateTo.Leave += new System.EventHandler(this.dateTimePickerArchDocDateTo_TextChanged);
            // 
            // checkBoxArchDocDate
            // 
            this.checkBoxArchDocDate.Location = new System.Drawing.Point(16, 60);
            this.checkBoxArchDocDate.Name = "checkBoxArchDocDate";
            this.checkBoxArchDocDate.Size = new System.Drawing.Size(235, 20);
            this.checkBoxArchDocDate.TabIndex = 9;
            this.checkBoxArchDocDate.Text = "Daty dokumentu z przedziału";
            // 
            // checkBoxArchDocNr
            // 
            this.checkBoxArchDocNr.Location = new System.Drawing.Point(16, 30);
            this.checkBoxArchDocNr.Name = "checkBoxArchDocNr";
            this.checkBoxArchDocNr.Size = new System.Drawing.Size(177, 20);
            this.checkBoxArchDocNr.TabIndex = 8;
            this.checkBoxArchDocNr.Text = "Numeru dokumentu";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label6.Location = new System.Drawing.Point(16, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(336, 20);
            this.label6.TabIndex = 7;
            this.label6.Text = "Wyszukaj dokumenty w archiwum według:";
            // 
            // buttonArchFilterGo
            // 
            this.buttonArchFilterGo.Location = new System.Drawing.Point(144, 170);
            this.buttonArchFilterGo.Name = "buttonArchFilterGo";
            this.buttonArchFilterGo.Size = new System.Drawing.Size(128, 20);
            this.buttonArchFilterGo.TabIndex = 4;
            this.buttonArchFilterGo.Text = "Znajdź";
            this.buttonArchFilterGo.Click += new System.EventHandler(this.buttonArchFilterGo_Click);
            // 
            // dateTimePickerArchDocDateFrom
            // 
            this.dateTimePickerArchDocDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerArchDocDateFrom.Location = new System.Drawing.Point(64, 80);
            this.dateTimePickerArchDocDateFrom.Name = "dateTimePickerArchDocDateFrom";
            this.dateTimePickerArchDocDateFrom.Size = new System.Drawing.Size(125, 20);
            this.dateTimePickerArchDocDateFrom.TabIndex = 1;
            this.dateTimePickerArchDocDateFrom.Enter += new System.EventHandler(this.dateTimePickerArchDocDateFrom_Enter);
            this.dateTimePickerArchDocDateFrom.CloseUp += new System.EventHandler(this.dateTimePickerArchDocDateFrom_TextChanged);
            this.dateTimePickerArchDocDateFrom.Leave += new System.EventHandler(this.dateTimePickerArchDocDateFrom_TextChanged);
            // 
            // textBoxArchDocNr
            // 
            this.textBoxArchDocNr.Location = new System.Drawing.Point(248, 30);
            this.textBoxArchDocNr.Name = "textBoxArchDocNr";
            this.textBoxArchDocNr.Size = new System.Drawing.Size(105, 20);
            this.textBoxArchDocNr.TabIndex = 0;
            this.textBoxArchDocNr.Text = "";
            this.textBoxArchDocNr.Enter += new System.EventHandler(this.textBoxArchDocNr_Enter);
            // 
            // DataForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(712, 473);
            this.Controls.Add(this.panelFilterArch);
            this.Controls.Add(this.panelSort);
            this.Controls.Add(this.panelFilter);
            this.Controls.Add(this.buttonTemp);
            this.Controls.Add(this.panelLogs);
            this.Controls.Add(this.panelRelations);
            this.Controls.Add(this.statusBarMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.MinimumSize = new System.Drawing.Size(720, 500);
            this.Name = "DataForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MELRENEX Connector 2 - Dokumenty";
            this.SizeChanged += new System.EventHandler(this.DataForm_SizeChanged);
            this.Activated += new System.EventHandler(this.DataForm_Activated);
            this.MouseEnter += new System.EventHandler(this.clearStatusBar);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelStatus)).EndInit();
            this.panelRelations.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelLogs.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelSort.ResumeLayout(false);
            this.panelFilter.ResumeLayout(false);
            this.panelFilterArch.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		
		/// <summary>
		/// Cancelling the event keeps the form alive; the hide path then stops the log worker.
		/// </summary>
		private void CloseButtonHandler(object sender, CancelEventArgs e)
		{
			e.Cancel = true;
			menuItemHide_Click(sender, e);
		}

		/// <summary>
		/// Aborts the log worker and puts the thread control in its stopped state (flag 0, refresh
		/// caption, empty label) before hiding. docThread is left as it is.
		/// </summary>
		private void menuItemHide_Click(object sender, System.EventArgs e)
		{
			//Zabijamy wątek wypelniający logi
			if(logList != null) {
				try {
					logList.Abort();
					logList = null;
				} catch (Exception) {}
			}
			//Ustawiamy że jest wyłączony
			buttonThreadControl.Text = rm.GetString(this.Name + ".buttonThreadControlRefresh");
			labelThreadControl.Text = "";
			flagThreadControl = 0;
			//Znikamy
			this.Hide();
		}

		/// <summary>
		/// Click target of the zero-sized buttonTemp.
		/// </summary>
		private void Hide_Click(object sender, System.EventArgs e)
		{
			menuItemHide_Click(sender, e);
		}

		/// <summary>
		/// Shows the relations panel and closes the sort and filter panels. fillDocumentsList
		/// re-enables the sort and filter menu items only when a relation is selected. The final
		/// refresh reloads the document list for the selected relation.
		/// </summary>
		private void menuItemRelationsList_Click(object sender, System.EventArgs e)
		{
			//Ustawiamy nagłówek menu
			menuItemRelationsList.Checked = true;
			menuItemErrorsList.Checked = false;
			menuItemActivitiesList.Checked = false;
			menuItemClientList.Checked = false;
			//Pokazujemy panel relacji
			panelRelations.Visible = true;
			panelLogs.Visible = false;
			//Chowamy okno filtrowania, sortowania
			panelSort.Visible = false;
			panelFilter.Visible = false;
			panelFilterArch.Visible = false;
			buttonSort.ForeColor = SystemColors.ControlText;
			buttonFilter.ForeColor = SystemColors.ControlText;
			//Ustawiamy odpowiednie menu
			menuItemSort.Checked = false;
			menuItemFilter.Checked = false;
			this.menuIteMRefreshView_Click(sender, e);
		}

		/// <summary>
		/// Switches to the error log view. All three log views share panelLogs. The refresh call
		/// starts fillLogsList, which takes path, prefix, file and level from whichever log menu
		/// item is checked here.
		/// </summary>
		private void menuItemErrorsList_Click(object sender, System.EventArgs e)
		{
			//Ustawiamy nagłówek menu
			menuItemRelationsList.Checked = false;
			menuItemErrorsList.Checked = true;
			menuItemActivitiesList.Checked = false;
			menuItemClientList.Checked = false;
			//Pokazujemy panel logów
			panelRelations.Visible = false;
			panelLogs.Visible = true;
			//Chowamy okno filtrowania, sortowania
			panelSort.Visible = false;
			panelFilter.Visible = false;
			panelFilterArch.Visible = false;
			buttonSort.ForeColor = SystemColors.ControlText;
			buttonFilter.ForeColor = SystemColors.ControlText;
			//Ustawiamy odpowiednie menu
			menuItemSort.Checked = false;
			menuItemFilter.Checked = false;
			menuItemSort.Enabled = false;
			menuItemFilter.Enabled = false;
			this.menuIteMRefreshView_Click(sender, e);
		}

		/// <summary>
		/// Activity log view, same flow as the error log view.
		/// </summary>
		private void menuItemActivitiesList_Click(object sender, System.EventArgs e)
		{
			//Ustawiamy nagłówek menu
			menuItemRelationsList.Checked = false;
			menuItemErrorsList.Checked = false;
			menuItemActivitiesList.Checked = true;
			menuItemClientList.Checked = false;
			//Pokazujemy panel logów
			panelRelations.Visible = false;
			panelLogs.Visible = true;
			//Chowamy okno filtrowania, sortowania
			panelSort.Visible = false;
			panelFilter.Visible = false;
			panelFilterArch.Visible = false;
			buttonSort.ForeColor = SystemColors.ControlText;
			buttonFilter.ForeColor = SystemColors.ControlText;
			//Ustawiamy odpowiednie menu
			menuItemSort.Checked = false;
			menuItemFilter.Checked = false;
			menuItemSort.Enabled = false;
			menuItemFilter.Enabled = false;
			this.menuIteMRefreshView_Click(sender, e);
		}

		/// <summary>
		/// Customer log view, same flow as the error log view.
		/// </summary>
		private void menuItemClientList_Click(object sender, System.EventArgs e)
		{
			//Ustawiamy nagłówek menu
			menuItemRelationsList.Checked = false;
			menuItemErrorsList.Checked = false;
			menuItemActivitiesList.Checked = false;
			menuItemClientList.Checked = true;
			//Pokazujemy panel logów
			panelRelations.Visible = false;
			panelLogs.Visible = true;
			//Chowamy okno filtrowania, sortowania
			panelSort.Visible = false;
			panelFilter.Visible = false;
			panelFilterArch.Visible = false;
			buttonSort.ForeColor = SystemColors.ControlText;
			buttonFilter.ForeColor = SystemColors.ControlText;
			//Ustawiamy odpowiednie menu
			menuItemSort.Checked = false;
			menuItemFilter.Checked = false;
			menuItemSort.Enabled = false;
			menuItemFilter.Enabled = false;
			this.menuIteMRefreshView_Click(sender, e);
		}
		
		/// <summary>
		/// Toggles archive mode and the matching title, then re-enters the relations view. The
		/// refresh clears docList, so unless a search is pending, the archive list shows the start
		/// hint until buttonArchFilterGo_Click runs a search.
		/// </summary>
		private void menuItemArchive_Click(object sender, System.EventArgs e)
		{
			if( menuItemArchive.Checked ){
				this.Text = rm.GetString(this.Name + ".Text");
				menuItemArchive.Checked = false;
			} else {
				this.Text = rm.GetString(this.Name + ".A.Text");
				menuItemArchive.Checked = true;
			}
			menuItemRelationsList_Click(sender, e);
		}

		/// <summary>
		/// Aborts both workers, then either rebuilds the document view or starts a fresh log reader
		/// for the checked log view. Every view switch ends with this call.
		/// </summary>
		private void menuIteMRefreshView_Click(object sender, System.EventArgs e)
		{
			if(logList != null) {
				try {
					logList.Abort();
					logList = null;
				} catch (Exception) {}
			}
			//Zabijamy wątek wypelniający dokumenty
			if(docThread != null) {
				try {
					docThread.Abort();
					docThread = null;
				} catch (Exception) {}
			}
			//Odświerzamy widok
			if( menuItemRelationsList.Checked ){
				// Outside archive mode, a refresh also drops the quick filter and its checkboxes,
				// so the list returns to all entries.
				if( !menuItemArchive.Checked ){
					//Uaktywniamy wątek wypelniający orginalną listę dokumentów
					from = 0;
					docList = null;	//wymuszamy wczytanie na nowo listy plików z odpowiednich katalogów
					sortChange = true;
					filterDocNr = null;
					filterDocDate = null;
					checkBoxFilterDocDate.Checked = false;
					checkBoxFilterDocNr.Checked = false;
					// The relation list is reloaded only when it has focus, so F5 elsewhere keeps
					// the current relation rows and selection.
					if( listViewRelations.Focused ) this.fillRelationsList();	//wymuszamy odświeżenie relacji tylko jeżeli lista relacji jest objęta widokiem
					this.fillDocumentsList();
				} else {
					//Uaktywniamy wątek wypelniający orginalną listę dokumentów
					from = 0;
					// In archive mode the archive criteria are kept. docList is cleared, so the
					// worker shows results only if a search is still pending.
					docList = null;	//wymuszamy wczytanie na nowo listy plików z odpowiednich katalogów
					sortChange = true;
					if( listViewRelations.Focused ) this.fillRelationsList();	//wymuszamy odświeżenie relacji tylko jeżeli lista relacji jest objęta widokiem
					this.fillDocumentsList();
				}
			} else if( menuItemErrorsList.Checked ){
				//Uaktywniamy wątek wypelniający listę błędów
				ThreadStart docThreadStart = new ThreadStart(this.fillLogsList);
				logList = new Thread(docThreadStart);
				logList.Start();
			} else if( menuItemActivitiesList.Checked ){
				//Uaktywniamy wątek wypelniający listę logów aktywności
				ThreadStart docThreadStart = new ThreadStart(this.fillLogsList);
				logList = new Thread(docThreadStart);
				logList.Start();
			} else if( menuItemClientList.Checked ){
				//Uaktywniamy wątek wypelniający listę logów kontrahentów
				ThreadStart docThreadStart = new ThreadStart(this.fillLogsList);
				logList = new Thread(docThreadStart);
				logList.Start();
			}
		}

		/// <summary>
		/// Toggles panelSort. Opening it closes both filter panels, and the blue caption and
		/// checked menu item mark the open panel.
		/// </summary>
		private void buttonSort_Click(object sender, System.EventArgs e)
		{
			if( !panelSort.Visible ){
				panelSort.Visible = true;
				panelFilter.Visible = false;
				panelFilterArch.Visible = false;
				buttonSort.ForeColor = Color.Blue;
				buttonFilter.ForeColor = SystemColors.ControlText;
				menuItemSort.Checked = true;
				menuItemFilter.Checked = false;
			} else {
				panelSort.Visible = false;
				panelFilter.Visible = false;
				panelFilterArch.Visible = false;
				buttonSort.ForeColor = SystemColors.ControlText;
				buttonFilter.ForeColor = SystemColors.ControlText;
				menuItemSort.Checked = false;
				menuItemFilter.Checked = false;
			}
		}

		private void buttonFilter_Click(object sender, System.EventArgs e)
		{
			// In normal mode the filter button opens the quick filter; in archive mode it opens
			// the archive search panel.
			if( !menuItemArchive.Checked ){
				if( !panelFilter.Visible ){
					panelSort.Visible = false;
					panelFilter.Visible = true;
					panelFilterArch.Visible = false;
					buttonSort.ForeColor = SystemColors.ControlText;
					buttonFilter.ForeColor = Color.Blue;
					menuItemSort.Checked = false;
					menuItemFilter.Checked = true;
				} else {
					panelSort.Visible = false;
					panelFilter.Visible = false;
					panelFilterArch.Visible = false;
					buttonSort.ForeColor = SystemColors.ControlText;
					buttonFilter.ForeColor = SystemColors.ControlText;
					menuItemSort.Checked = false;
					menuItemFilter.Checked = false;
				}
			} else {
				if( !panelFilterArch.Visible ){
					panelSort.Visible = false;
					panelFilter.Visible = false;
					panelFilterArch.Visible = true;
					buttonSort.ForeColor = SystemColors.ControlText;
					buttonFilter.ForeColor = Color.Blue;
					menuItemSort.Checked = false;
					menuItemFilter.Checked = true;
				} else {
					panelSort.Visible = false;
					panelFilter.Visible = false;
					panelFilterArch.Visible = false;
					buttonSort.ForeColor = SystemColors.ControlText;
					buttonFilter.ForeColor = SystemColors.ControlText;
					menuItemSort.Checked = false;
					menuItemFilter.Checked = false;
				}
			}
		}

		private void menuItemRunAll_Click(object sender, System.EventArgs e)
		{
			// Asks the ECMain instance to run its send and receive work now. The document list is
			// not refreshed here.
			ec.runWorkerNow();
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			AboutForm about = new AboutForm(rm);
			// Shown modeless and on top; each click opens a new instance.
			about.Show();
			about.TopMost = true;
		}

		private void splitterRelations_LocationChanged(object sender, System.EventArgs e)
		{
			// Keeps the pop-up panels at the right edge, 30 pixels below the splitter. With a
			// 720-pixel-wide form, the sort and filter panels go to x 440 and the wider archive
			// panel to x 350.
			panelSort.Location = new Point(this.Size.Width - 280, splitterRelations.Location.Y + 30);
			panelFilter.Location = new Point(this.Size.Width - 280, splitterRelations.Location.Y + 30);
			panelFilterArch.Location = new Point(this.Size.Width - 370, splitterRelations.Location.Y + 30);
		}

		/// <summary>
		/// Reloads relations every time the window is activated; fillRelationsList keeps the
		/// selected relation by its ID.
		/// </summary>
		private void DataForm_Activated(object sender, System.EventArgs e)
		{
			this.fillRelationsList();
		}

		/// <summary>
		/// Choosing a relation starts from the first page, with no quick filter, and forces a new
		/// read of its list.
		/// </summary>
		private void listViewRelations_DoubleClick(object sender, System.EventArgs e)
		{
			//Uaktywniamy wątek wypelniający orginalną listę dokumentów
			from = 0;
			docList = null;	//wymuszamy wczytanie na nowo listy plików z odpowiednich katalogów
			sortChange = true;
			filterDocNr = null;
			filterDocDate = null;
			checkBoxFilterDocDate.Checked = false;
			checkBoxFilterDocNr.Checked = false;
			this.fillDocumentsList();
		}

		//Metoda wypełnia listę relacji
		public void fillRelationsList()
		{
			// Rebuilds the relation list from rel.xml under SharedData.relations_basePath. The
			// selected relation's ID is saved in intBuff first, so the same row can be selected
			// again after Clear; this matters when Activated or a refresh reloads the list.
			String intBuff = null;

			//Jezeli cos bylo zaznaczone zapisujemy zmienne tak aby zaznaczyc to od razu jak będzie renowane (np. w czsie odświeżania auto)
			try { 
				// SelectedItems[0] throws when nothing is selected; the catch turns that into "no
				// previous selection".
				ListViewItem	itemBuff = listViewRelations.SelectedItems[0];
				intBuff = itemBuff.SubItems[7].Text;
			} catch (Exception) {
				intBuff = null;
			}

			//Czyścimy 
			listViewRelations.Items.Clear();

			//Ładujemy dane do tablicy
			String[,] relations = XMLProcessing.getRelationsEntries(SharedData.relations_basePath + @"\rel.xml");

			// A null table leaves the list empty, with no message.
			if( relations != null ){
				//Zapełniamy checklistę
				if( relations.GetLength(0)==1 ){
					// Row 0 is never shown as a relation. When it is the only row, its first cell
					// goes into a customer-log warning. Every logging call in this form locks the
					// ECLogger type object, so only one of them runs at a time within the process.
					lock (typeof(ECLogger)) { // blokujemy drugim wątkom i procesom wejście do tego fragmentu kodu
						//Informujemy że nie ma powiązań do klienta
						ECLogger.logClient(ECLogger.WARNING, "DataForm.fillRelationsList", "ECLogger.Error.log.DataForm1", new string[1] {relations[0,0]});
					}
				} else {
					//Wyswietlamy relacje
					for(int i=1;i<relations.GetLength(0);i++){
						//Ustawiamy w liście
						ListViewItem	item = new ListViewItem( relations[i,9] );
						// Data rows start at index 1. Sub-items are placed as description, ILN,
						// direction, type, version, standard, test, ID and folder.
						// fillDocumentsList and buttonAddFiles_Click read direction (2), type (3),
						// ID (7) and folder (8) by these positions.
						item.SubItems.Add( relations[i,3] );
						item.SubItems.Add( relations[i,2] );
						item.SubItems.Add( relations[i,4] );
						item.SubItems.Add( relations[i,5] );
						item.SubItems.Add( relations[i,6] );
						item.SubItems.Add( relations[i,7] );
						item.SubItems.Add( relations[i,0] );
						item.SubItems.Add( relations[i,1] );
						// Only the exact text "true" in column 11 colours the row red. Equals is
						// case-sensitive, so "True" leaves the default colour.
						if( relations[i,11].Equals("true") ) item.ForeColor = Color.Red;
						if( intBuff != null  && intBuff.Equals( relations[i,0] ) ) item.Selected = true;
						listViewRelations.Items.Add(item);
					}
					//Zmieniamy rozmiary okna jeżeli mamy więcej niż pare wierszy
					int intSize = relations.GetLength(0)-1;
					// The list grows by 14 pixels for each relation beyond two, starting at 68.
					// Six relations give 68 + 14*4 = 124 pixels, which fits under the 250-pixel
					// limit of a 500-pixel-high form. Twenty relations would need 320 pixels and
					// are capped at 250.
					if( intSize > 2 ) {
						//Sprawdzamy czy mieści się na ekranie jeżeli tak to ok w przeciwnym razie zmniejszamy rozmiar tak aby zmieścić
						if( (this.Height/2)-(68+(14*(intSize-2))) > 0 ){
							this.listViewRelations.Size = new Size(680, 68+(14*(intSize-2)) );
						} else {
							this.listViewRelations.Size = new Size(680, this.Height/2 );
						}
					} else {
						this.listViewRelations.Size = new Size(680, 68 );
					}
				}
			}
			intBuff = null;
			relations = null;
		}

		private void comboBoxGroup_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Turns the page index into the first row. With a page size of 50, the third entry
			// (index 2) gives from = 100, so rows 101 to 150 are shown.
			int indeks = comboBoxGroup.SelectedIndex;
			from = indeks * SharedData.itemsVisibleCount;
			this.fillDocumentsList();
		}

		/// <summary>
		/// Shows the other list of the active direction from its first page and drops the quick
		/// filter. The button is visible only for outgoing relations outside archive mode, so in
		/// practice it flips outSent.
		/// </summary>
		private void buttonChangeList_Click(object sender, System.EventArgs e)
		{
			//Uaktywniamy wątek wypelniający docList dokumentów
			from = 0;
			docList = null;	//wymuszamy wczytanie na nowo listy plików z odpowiednich katalogów
			sortChange = true;
			filterDocNr = null;
			filterDocDate = null;
			checkBoxFilterDocDate.Checked = false;
			checkBoxFilterDocNr.Checked = false;
			if( inActive ) {
				inReceived = !inReceived;
			} else {
				outSent = !outSent;
			}
			this.fillDocumentsList();
		}

		private void buttonAddFiles_Click(object sender, System.EventArgs e)
		{
			// The list is refilled afterwards even if the dialog is cancelled.
			if(openFileDialog.ShowDialog() == DialogResult.OK){
				//Pobieramy informacje o zaznaczonej relacji
				ListView.SelectedListViewItemCollection selectedItems = listViewRelations.SelectedItems;
				if( selectedItems.Count > 0 ){
					ListViewItem	selItem		= selectedItems[0];
					// Sub-item 8 is the relation's folder, the same folder fillDocsDir lists, so
					// copied files show up in the to-be-sent view.
					String	 selDirName	= selItem.SubItems[8].Text;
					//Obsługa podanych plików
					if(openFileDialog.FileNames!=null){
						// Each file is copied separately. A failure is shown for that file, and
						// the loop goes on with the next one.
						foreach (String file in openFileDialog.FileNames){
							//Próbujemy odczytac ścieżkę i nazwę pliku, obcinamy ja i żanczymy tylko czysta nazwę
							try{
								int	ind = file.LastIndexOf(Path.DirectorySeparatorChar);
								// LastIndexOf finds the last separator, and Substring keeps it, so
								// filename starts with it. The target path then holds a doubled
								// separator, which Windows accepts. File.Copy is called with
								// overwrite false, so an existing file of the same name raises an
								// error and is reported in the message box.
								String filename = file.Substring(ind, file.Length-ind);
								//Kopiujemy plik
								File.Copy( file, selDirName+"\\"+filename, false );
							}catch(Exception exception){
								MessageBox.Show(rm.GetString(this.Name + ".messageBoxDesc1").Replace("$filename$", file).Replace("$exception$", exception.Message), rm.GetString(this.Name + ".messageBox1"),MessageBoxButtons.OK,MessageBoxIcon.Error);
							}
						}
					}
				}
			}
			this.fillDocumentsList();
		}

		/// <summary>
		/// Stores the chosen column for the view being shown and goes back to the first page.
		/// docList is kept, so the worker only re-sorts the rows it already read.
		/// </summary>
		private void comboBoxSort_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			from = 0;
			sortChange = true;
			if( inActive ) {
				if( inReceived ) {
					sortByInToRecived = comboBoxSort.SelectedIndex;
				} else {
					sortByDirs = comboBoxSort.SelectedIndex;
				}
			} else {
				if( outSent ) {
					sortByOutSent = comboBoxSort.SelectedIndex;
				} else {
					sortByDirs = comboBoxSort.SelectedIndex;
				}
			}
			this.fillDocumentsList();
		}

		private void buttonSortType_Click(object sender, System.EventArgs e)
		{
			from = 0;
			sortChange = true;
			//Ustawia odpowiednio kierunek sortowania wyświetlając pliki
			if( inActive ) {
				// Flips between 0 and 1 for the view being shown. The received-list branch also
				// re-reads the selected column from the combo.
				if( inReceived ) {
					if( sortTypeInToRecived == 0 ) {
						sortTypeInToRecived = 1;
					} else {
						sortTypeInToRecived = 0;
					}
					sortByInToRecived = comboBoxSort.SelectedIndex;
				} else {
					if( sortTypeDirs == 0 ) {
						sortTypeDirs = 1;
					} else {
						sortTypeDirs = 0;
					}
				}
			} else {
				if( outSent ) {
					if( sortTypeOutSent == 0 ) {
						sortTypeOutSent = 1;
					} else {
						sortTypeOutSent = 0;
					}
				} else {
					if( sortTypeDirs == 0 ) {
						sortTypeDirs = 1;
					} else {
						sortTypeDirs = 0;
					}
				}
			}
			this.fillDocumentsList();
		}

		/// <summary>
		/// The two checkboxes behave like radio buttons: ticking one clears the other. Clearing it
		/// raises the other box's CheckedChanged, which does nothing because its own condition no
		/// longer holds.
		/// </summary>
		private void checkBoxFilterDocNr_CheckedChanged(object sender, System.EventArgs e)
		{
			if( checkBoxFilterDocNr.Checked && checkBoxFilterDocDate.Checked )
				checkBoxFilterDocDate.Checked = false;
		}

		private void checkBoxFilterDocDate_CheckedChanged(object sender, System.EventArgs e)
		{
			if( checkBoxFilterDocDate.Checked && checkBoxFilterDocNr.Checked )
				checkBoxFilterDocNr.Checked = false;
		}

		/// <summary>
		/// Moving into an input field selects its criterion, so typing a number and pressing the
		/// button filters by number.
		/// </summary>
		private void textBoxFilterDocNr_Enter(object sender, System.EventArgs e)
		{
			checkBoxFilterDocNr.Checked = true;
			checkBoxFilterDocDate.Checked = false;
		}

		/// <summary>
		/// Moving into the date picker selects the date criterion and clears the number criterion.
		/// </summary>
		private void dateTimePickerFilterDocDate_Enter(object sender, System.EventArgs e)
		{
			checkBoxFilterDocDate.Checked = true;
			checkBoxFilterDocNr.Checked = false;
		}

		/// <summary>
		/// Turns the checked criterion into the filter fields; a blank number or blank picker text
		/// means no filter. Clearing docList makes the worker query the XML again with the new
		/// filter, from the first page.
		/// </summary>
		private void buttonFilterGo_Click(object sender, System.EventArgs e)
		{
			if( checkBoxFilterDocNr.Checked ){
				if( textBoxFilterDocNr.Text == null || textBoxFilterDocNr.Text.Trim().Length==0 ) {
					filterDocNr = null;
					filterDocDate = null;
				} else {
					filterDocNr = textBoxFilterDocNr.Text.Trim();
					filterDocDate = null;
				}
			} else if( checkBoxFilterDocDate.Checked ){
				if( dateTimePickerFilterDocDate.Text == null ||	dateTimePickerFilterDocDate.Text.Trim().Length==0 ) {
					filterDocNr = null;
					filterDocDate = null;
				} else {
					filterDocNr = null;
					// The picker text is kept in its display format; the worker converts it to
					// yyyy-MM-dd.
					filterDocDate = dateTimePickerFilterDocDate.Text.Trim();
				}
			} else {
				filterDocNr = null;
				filterDocDate = null;
			}
			from = 0;
			docList = null;
			sortChange = true;
			this.fillDocumentsList();
		}
		
		/*
			Metody zwiazane z przeszukiwaniem archiwum
		*/
		
		private void textBoxArchDocNr_Enter(object sender, System.EventArgs e)
		{
			// Entering an archive field ticks its criterion. Unlike the quick filter, archive
			// criteria can be combined.
			checkBoxArchDocNr.Checked = true;
		}

		private void dateTimePickerArchDocDateFrom_Enter(object sender, System.EventArgs e)
		{
			checkBoxArchDocDate.Checked = true;
		}

		private void dateTimePickerArchDocDateTo_Enter(object sender, System.EventArgs e)
		{
			checkBoxArchDocDate.Checked = true;
		}

		/// <summary>
		/// Runs on CloseUp and Leave of the "from" picker and keeps from &lt;= to by moving "to".
		/// Picking the 10th as start while the end is the 5th sets the end to the 10th.
		/// </summary>
		private void dateTimePickerArchDocDateFrom_TextChanged(object sender, System.EventArgs e)
		{
			if( dateTimePickerArchDocDateTo.Value < dateTimePickerArchDocDateFrom.Value )
				dateTimePickerArchDocDateTo.Value = dateTimePickerArchDocDateFrom.Value;
		}

		/// <summary>
		/// Mirror rule for the "to" picker: an end before the start moves the start down to it.
		/// </summary>
		private void dateTimePickerArchDocDateTo_TextChanged(object sender, System.EventArgs e)
		{
			if( dateTimePickerArchDocDateTo.Value < dateTimePickerArchDocDateFrom.Value )
				dateTimePickerArchDocDateFrom.Value = dateTimePickerArchDocDateTo.Value;
		}

		private void dateTimePickerArchDocSendReceiveDateFrom_Enter(object sender, System.EventArgs e)
		{
			checkBoxArchDocSendReceiveDate.Checked = true;
		}

		private void dateTimePickerArchDocSendReceiveDateTo_Enter(object sender, System.EventArgs e)
		{
			checkBoxArchDocSendReceiveDate.Checked = true;
		}

		private void dateTimePickerArchDocSendReceiveDateFrom_TextChanged(object sender, System.EventArgs e)
		{
			// Same ordering rule for the status-change range, driven by its "from" picker.
			if( dateTimePickerArchDocSendReceiveDateTo.Value < dateTimePickerArchDocSendReceiveDateFrom.Value )
				dateTimePickerArchDocSendReceiveDateTo.Value = dateTimePickerArchDocSendReceiveDateFrom.Value;
		}

		private void dateTimePickerArchDocSendReceiveDateTo_TextChanged(object sender, System.EventArgs e)
		{
			// Same ordering rule for the status-change range, driven by its "to" picker.
			if( dateTimePickerArchDocSendReceiveDateTo.Value < dateTimePickerArchDocSendReceiveDateFrom.Value )
				dateTimePickerArchDocSendReceiveDateFrom.Value = dateTimePickerArchDocSendReceiveDateTo.Value;
		}

		private void buttonArchFilterGo_Click(object sender, System.EventArgs e)
		{
			// At least one box must be ticked, otherwise only a warning is shown and nothing is
			// searched. A ticked number box with blank text still counts: archDocNr stays null,
			// and the ticked flag is passed on by the worker.
			bool	isOption = false;
			if( checkBoxArchDocNr.Checked ){
				if( textBoxArchDocNr.Text == null || textBoxArchDocNr.Text.Trim().Length==0 ) {
					archDocNr = null;
				} else {
					archDocNr = textBoxArchDocNr.Text.Trim();
				}
				isOption = true;
			} else {
				archDocNr = null;
			}
			// Dates are passed as yyyy-MM-dd, the form of the dates in the lists.
			if( checkBoxArchDocDate.Checked ){
				archDocDateFrom = dateTimePickerArchDocDateFrom.Value.ToString("yyyy-MM-dd");
				archDocDateTo = dateTimePickerArchDocDateTo.Value.ToString("yyyy-MM-dd");
				isOption = true;
			} else {
				archDocDateFrom = null;
				archDocDateTo = null;
			}
			//Tutaj zmiana, bo w datetime jest niedokladnosc
			if( checkBoxArchDocSendReceiveDate.Checked ){
				// Only the calendar day is kept here; the worker adds times so the range covers
				// full days.
				archDocSendReceiveDateFrom = dateTimePickerArchDocSendReceiveDateFrom.Value.ToString("yyyy-MM-dd");
				archDocSendReceiveDateTo = dateTimePickerArchDocSendReceiveDateTo.Value.ToString("yyyy-MM-dd");
				isOption = true;
			} else {
				archDocSendReceiveDateFrom = null;
				archDocSendReceiveDateTo = null;
			}
			if( isOption ) {
				// One-shot request: the worker runs one archive query and clears the flag, and
				// later page or sort changes reuse the result.
				archSearchNow = true;
				from = 0;
				docList = null;
				sortChange = true;
				this.fillDocumentsList();
			} else {
				MessageBox.Show(rm.GetString(this.Name + ".messageBoxDesc2"), rm.GetString(this.Name + ".messageBox2"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	
	
		
		//Metoda przygotowuje widok i uruchamia wątek ładujący listę dokumentów
		public void fillDocumentsList()
		{
			// Runs on the UI thread and only prepares the view. It picks the list control from the
			// relation's direction and outSent or inReceived, fills the sort choices and labels,
			// sets fileName and dirName, and starts the worker that reads and shows rows. A
			// direction other than "in" or "out" leaves the list controls as they were. With no
			// relation selected, every list and tool is hidden and the start hint is shown.
			try {
				//Ustawiamy odpowiednie wartości jezyka
				System.Threading.Thread.CurrentThread.CurrentUICulture = parent.Culture;
				//Pobieramy informacje o zaznaczonej relacji
				ListView.SelectedListViewItemCollection selectedItems = listViewRelations.SelectedItems;
				if( selectedItems.Count > 0 ){
					ListViewItem	selItem		= selectedItems[0];

					//Grupujemy pliki do wyświetlania
					this.comboBoxGroup.Visible = true;
					// The page combo is emptied here; the worker adds the ranges once it knows the
					// row count.
					comboBoxGroup.Items.Clear();
					comboBoxGroup.Text = "";

					//Pokazujemy przyciski
					labelInfo2.Visible = true;
					buttonSort.Visible = true;
					buttonFilter.Visible = true;
					this.menuItemSort.Enabled = true;
					this.menuItemFilter.Enabled = true;
					//Sprawdzamy w którą strone wyswietlac odpowiednie listy
					//nie kożystam z outOrIn bo teraz może być informacja na temat odbiory dokumentów z programu
					if( String.Compare(selItem.SubItems[2].Text, "out", true)==0 ) {
						// Adding files and switching lists apply only outside archive mode. The
						// archive has only the sent list, so outSent is forced to true there.
						if( !menuItemArchive.Checked ){
							//Pokazujemy przycisk ukrywajacy interesujacą nas listę
							buttonChangeList.Visible = true;
							//Pokazujemy przycisk dodania nowego pliku do folderu
							buttonAddFiles.Visible = true;
						} else {
							//Wyswietlamy liste dokumentów wyslanych w archiwum
							outSent = true;
							buttonAddFiles.Visible = false;
							buttonChangeList.Visible = false;
						}
						listViewDocsIN.Visible = false;
						// Tells the sort and toggle handlers to use the outgoing fields.
						inActive = false;
						if( outSent ){
							listViewDocsOUT.Visible = true;
							listViewFolderView.Visible = false;
							//Ustawiamy wyglad okna do sortowania
							comboBoxSort.Items.Clear();
							// Sort choices for the sent list; their indexes are the cases in
							// fillDocsOut.
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortXMLOUT1.Text") );
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortXMLOUT2.Text") );
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortXMLOUT3.Text") );
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortXMLOUT4.Text") );
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortXMLOUT5.Text") );
							// Restores the remembered column for this view. It must come after the
							// items are added.
							comboBoxSort.SelectedIndex = sortByOutSent;
							if( sortTypeOutSent == 0 ){
								labelSort2.Text = rm.GetString(this.Name + ".labelSort2Descending.Text");
							} else {
								labelSort2.Text = rm.GetString(this.Name + ".labelSort2Ascending.Text");
							}
							// The caption names the other list, the one the button switches to.
							buttonChangeList.Text = rm.GetString(this.Name + ".buttonChangeListToBeSent");
							//Ustawiamy opisy
							if( !menuItemArchive.Checked ){
								// The relation description is shown upper-cased; in archive mode
								// an archive prefix is added.
								labelInfo.Text = "  " + selItem.SubItems[0].Text.ToUpper() + "    " + rm.GetString(this.Name + ".labelInfoSent.Text");
							} else {
								labelInfo.Text = "  " + rm.GetString(this.Name + ".labelInfoArchiveText.Text") + "  -  " + selItem.SubItems[0].Text.ToUpper() + "    " + rm.GetString(this.Name + ".labelInfoSent.Text");
							}
							//Czyścimy listę
							listViewDocsOUT.Items.Clear();
							//Ustawaiamy nazwę pliku z dokumentami
							fileName = SharedData.relations_basePath + "\\" + selItem.SubItems[2].Text + "_" + selItem.SubItems[3].Text + "_" + selItem.SubItems[7].Text + ".xml";
							//Ustawaiamy nazwę katalogu z dokumentami
							dirName = selItem.SubItems[8].Text + "\\archiwum\\";
							//Uaktywniamy wątek wypelniający docList dokumentów
							//Sprawdzamy jeżeli jest wypełniany dokument uruchomić na nowo
							if( docThread != null ) {
								try {
									docThread.Abort();
									docThread = null;
								} catch (Exception) {}
							}
							// fillDocsOut reads fileName, built from the relation row as
							// relations_basePath\<direction>_<type>_<ID>.xml (for example
							// out_T1_7.xml). The double-click handler opens files under dirName,
							// which is the relation folder plus \archiwum\.
							ThreadStart docThreadStart = new ThreadStart( this.fillDocsOut );
							docThread = new Thread(docThreadStart);
							docThread.Start();
						} else {
							// Files waiting in the relation folder. Quick filtering does not apply
							// to this view, so its button, panel and menu item are switched off.
							listViewDocsOUT.Visible = false;
							listViewFolderView.Visible = true;
							//Wyłaczenie filtrowania w takim widoku
							panelFilter.Visible = false;
							buttonFilter.ForeColor = SystemColors.ControlText;
							buttonFilter.Visible = false;
							menuItemFilter.Checked = false;
							menuItemFilter.Enabled = false;
							//Ustawiamy wyglad okna do sortowania
							comboBoxSort.Items.Clear();
							// Two sort choices, matching the two cases in fillDocsDir.
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortCATOUT1.Text") );
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortCATOUT2.Text") );
							comboBoxSort.SelectedIndex = sortByDirs;
							if( sortTypeDirs == 0 ){
								labelSort2.Text = rm.GetString(this.Name + ".labelSort2Descending.Text");
							} else {
								labelSort2.Text = rm.GetString(this.Name + ".labelSort2Ascending.Text");
							}
							buttonChangeList.Text = rm.GetString(this.Name + ".buttonChangeListSent");
							//Ustawiamy opisy
							labelInfo.Text = "  " + selItem.SubItems[0].Text.ToUpper() + "    " + rm.GetString(this.Name + ".labelInfoToBeSent.Text");
							//Czyścimy listę
							listViewFolderView.Items.Clear();
							//Ustawaiamy nazwę katalogu z dokumentami
							fileName = selItem.SubItems[8].Text;
							// Both fields are the relation folder: fillDocsDir lists fileName, and
							// the double-click handler opens dirName\<name>.
							dirName = selItem.SubItems[8].Text;
							//Uaktywniamy wątek wypelniający docList dokumentów
							//Sprawdzamy jeżeli jest wypełniany dokument uruchomić na nowo
							if( docThread != null ) {
								try {
									docThread.Abort();
									docThread = null;
								} catch (Exception) {}
							}
							ThreadStart docThreadStart = new ThreadStart( this.fillDocsDir );
							docThread = new Thread(docThreadStart);
							docThread.Start();
						}
					} else if( String.Compare(selItem.SubItems[2].Text, "in", true)==0 ) {
						//Pokazujemy przycisk ukrywajacy interesujacą nas listę
						buttonAddFiles.Visible = false;
						// Incoming relations have no add-files or switch button, so inReceived
						// keeps its value.
						buttonChangeList.Visible = false;
						listViewDocsOUT.Visible = false;
						inActive = true;
						if( inReceived ){
							listViewDocsIN.Visible = true;
							listViewFolderView.Visible = false;
							//Ustawiamy wyglad okna do sortowania
							comboBoxSort.Items.Clear();
							// Four sort choices, matching the four cases in fillDocsIn.
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortXMLIN1.Text") );
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortXMLIN2.Text") );
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortXMLIN3.Text") );
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortXMLIN4.Text") );
							comboBoxSort.SelectedIndex = sortByInToRecived;
							if( sortTypeInToRecived == 0 ){
								labelSort2.Text = rm.GetString(this.Name + ".labelSort2Descending.Text");
							} else {
								labelSort2.Text = rm.GetString(this.Name + ".labelSort2Ascending.Text");
							}
							//Ustawiamy opisy
							if( !menuItemArchive.Checked ){
								labelInfo.Text = "  " + selItem.SubItems[0].Text.ToUpper() + "    " + rm.GetString(this.Name + ".labelInfoReceived.Text");
							} else {
								labelInfo.Text = "  " + rm.GetString(this.Name + ".labelInfoArchiveText.Text") + "  -  " + selItem.SubItems[0].Text.ToUpper() + "    " + rm.GetString(this.Name + ".labelInfoReceived.Text");
							}
							//CzyScmy
							listViewDocsIN.Items.Clear();
							//Ustawaiamy nazwę pliku z dokumentami
							fileName = SharedData.relations_basePath + "\\" + selItem.SubItems[2].Text + "_" + selItem.SubItems[3].Text + "_" + selItem.SubItems[7].Text + ".xml";
							//Ustawaiamy nazwę katalogu z dokumentami
							dirName = selItem.SubItems[8].Text + "\\";
							//Uaktywniamy wątek wypelniający docList dokumentów
							//Sprawdzamy jeżeli jest wypełniany dokument uruchomić na nowo
							if( docThread != null ) {
								try {
									docThread.Abort();
									docThread = null;
								} catch (Exception) {}
							}
							// fileName is the same direction_type_ID.xml entry file. dirName is
							// the relation folder with a trailing separator; in archive mode,
							// listViewDocsIN_DoubleClick adds the archive subfolder itself.
							ThreadStart docThreadStart = new ThreadStart( this.fillDocsIn );
							docThread = new Thread(docThreadStart);
							docThread.Start();
						} else {
							listViewDocsIN.Visible = false;
							listViewFolderView.Visible = true;
							//Ustawiamy wyglad okna do sortowania
							comboBoxSort.Items.Clear();
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortCATIN1.Text") );
							comboBoxSort.Items.Add( rm.GetString(this.Name + ".buttonSortCATIN2.Text") );
							comboBoxSort.SelectedIndex = sortByDirs;
							if( sortTypeDirs == 0 ){
								labelSort2.Text = rm.GetString(this.Name + ".labelSort2Descending.Text");
							} else {
								labelSort2.Text = rm.GetString(this.Name + ".labelSort2Ascending.Text");
							}
							//Ustawiamy opisy
							labelInfo.Text = "  " + selItem.SubItems[0].Text.ToUpper() + "    " + rm.GetString(this.Name + ".labelInfoArchival.Text");
							//Czyścimy listę
							listViewFolderView.Items.Clear();
							//Ustawaiamy nazwę katalogu z dokumentami
							fileName = selItem.SubItems[8].Text;
							dirName = selItem.SubItems[8].Text;
							//Uaktywniamy wątek wypelniający docList dokumentów
							//Sprawdzamy jeżeli jest wypełniany dokument uruchomić na nowo
							if( docThread != null ) {
								try {
									docThread.Abort();
									docThread = null;
								} catch (Exception) {}
							}
							ThreadStart docThreadStart = new ThreadStart( this.fillDocsDir );
							docThread = new Thread(docThreadStart);
							docThread.Start();
						}
					}
				} else {
					//Ustawiaymy różne rzeczy
					listViewDocsOUT.Visible = false;
					// No relation selected: hide every list and tool, and show how to start.
					listViewDocsIN.Visible = false;
					listViewFolderView.Visible = false;
					buttonAddFiles.Visible = false;
					buttonChangeList.Visible = false;
					this.comboBoxGroup.Visible = false;
					//Chowamy panel sortowania
					panelSort.Visible = false;
					panelFilter.Visible = false;
					buttonSort.ForeColor = SystemColors.ControlText;
					buttonFilter.ForeColor = SystemColors.ControlText;
					//Ukrywamy przyciski
					buttonSort.Visible = false;
					buttonFilter.Visible = false;
					menuItemSort.Checked = false;
					menuItemFilter.Checked = false;
					menuItemSort.Enabled = false;
					menuItemFilter.Enabled = false;
					//Ukrywamy przyciski
					labelInfo2.Visible = false;
					//Info co trzeba zrobić żeby zobaczyć dokumenty
					labelInfo.Text = rm.GetString(this.Name + ".labelInfoStart.Text");
				}
			} catch(Exception exception) {
				// Any exception while preparing the view is logged twice, as a warning with the
				// message and at debug level with the stack trace, and then shown to the user.
				lock (typeof(ECLogger)) { // blokujemy drugim wątkom i procesom wejście do tego fragmentu kodu
					ECLogger.logClient(ECLogger.WARNING, "DataForm.fillDocumentsList", "ECLogger.Error.log.DataForm2", new string[1] {exception.Message});
					ECLogger.logClient(ECLogger.DEBUG, "DataForm.fillDocumentsList", "ECLogger.Error.log.DataForm3", new string[2] {exception.Message, exception.StackTrace});
				}
				MessageBox.Show(rm.GetString(this.Name + ".messageBoxDesc3").Replace("$exception$", exception.Message), rm.GetString(this.Name + ".messageBox3"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		
		//Metoda odczytuje ze wskazanego pliku i załada do danego pliku dokumenty
		private void fillDocsOut()
		{
			// Runs on docThread. It shows a red "processing" text, loads rows if needed, sorts
			// them, fills the page combo, and then adds one page of rows to listViewDocsOUT, which
			// fillDocumentsList cleared before starting it.
			ListViewItem	docItem;
			int i;
			try{
				//Ustawiamy odpowiednie wartości jezyka
				System.Threading.Thread.CurrentThread.CurrentUICulture = parent.Culture;
				labelInfo2.Text = rm.GetString("DataForm.labelInfo2Processing");
				labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				labelInfo2.ForeColor = System.Drawing.Color.Red;
				// Normal mode queries the entry file only when docList is null, so paging and
				// re-sorting reuse the rows.
				if( !menuItemArchive.Checked ){
					//Pobieramy wszystkie dokumenty i ustawiamy
					if( docList == null ) {
						String prepateDateBuff = "";
						if( filterDocDate != null && filterDocDate.Length>0 ){
							// The filter date is parsed and passed as yyyy-MM-dd. Text that does
							// not parse becomes an empty string, and the load goes on.
							try { prepateDateBuff = DateTime.Parse(filterDocDate).ToString("yyyy-MM-dd"); } catch { prepateDateBuff = ""; }
						}
						// The number and date filters are passed together; buttonFilterGo_Click
						// sets at most one of them.
						docList = XMLProcessing.getOutEntries(fileName, filterDocNr, prepateDateBuff);
					}
				} else {
					// Archive mode queries only for a pending search, passing the ticked flags and
					// the stored criteria. The status-change bounds get times so whole days are
					// included.
					if( archSearchNow ){
						//Ustawiamy na new, bo znowu chcemy wyszukac
						docList = null;
						//Dodatkowe sprawdzanie z danymi które wpisał użytkownik
						if( archSearchNow ) docList = XMLProcessing.getOutEntriesFromArchive(fileName, checkBoxArchDocNr.Checked, checkBoxArchDocDate.Checked, checkBoxArchDocSendReceiveDate.Checked, archDocNr, archDocDateFrom, archDocDateTo, archDocSendReceiveDateFrom+" 00:00:00", archDocSendReceiveDateTo+" 23:59:59");
						// Cleared after the query, so a later page or sort change shows the same
						// result without searching again.
						archSearchNow = false;
					} else {
						//Tutaj nic nie odczytujemy czekamy aż zostanie wpisany jakiś parametr do szukania
					}
				}
				//Sortujemy tablice po odpowiedniej kolumnie
				if(sortChange){
					// Each case passes two docList column indexes to util.sortTables. For example,
					// case 0 passes the document date column 6 with the number column 5, and case
					// 4 passes the status-change column 13 with column 5.
					switch(sortByOutSent) {
						case 0: //Data dokumentu
							docList = util.sortTables(docList, 6, 5);
							break;
						case 1: //Numer zewnętrzny
							docList = util.sortTables(docList, 11, 5);
							break;
                    	case 2:	//Status dokumentu
							docList = util.sortTables(docList, 7, 13);
							break;
						case 3: //Numer
							docList = util.sortTables(docList, 5, 13);
							break;
						case 4: //Data zmiany statusu
							docList = util.sortTables(docList, 13, 5);
							break;
						case 5: //Nazwa pliku
							docList = util.sortTables(docList, 7, 9);
							break;
					}
					// A debug entry records each re-sort.
					lock (typeof(ECLogger)) { // blokujemy drugim wątkom i procesom wejście do tego fragmentu kodu
						ECLogger.logClient(ECLogger.DEBUG, "DataForm.fillDocumentsList", "ECLogger.Error.log.DataForm4", null);
					}
				}
				//Ustawiamy numer dokumentu od którego zaczynamy wyświetlać dokumenty
				if( docList!=null ){
					//Oblicznie ile mamy plików wyswietlic
					int	itemNr = 0;
					// Builds the page combo. i1 is the 1-based first row of each full page, and
					// itemNr is its combo index. With 120 rows and a page size of 50, the loop
					// adds "1-50" and "51-100" and stops at i1 = 101; the remainder step then adds
					// "101-120".
					int i1 = 1;
					// fromBuff is the 1-based first row of the page to show, and toBuff is its
					// last row. toBuff is cut to the row count only on a partial last page: from =
					// 100 with 120 rows gives 101 and 150, then 120.
					int fromBuff = from+1;
					int toBuff = from+SharedData.itemsVisibleCount;
					int	lengthBuff = docList.GetLength(0);
					// An empty list leaves the page combo disabled.
					if( lengthBuff > 0 ) comboBoxGroup.Enabled = true ; else comboBoxGroup.Enabled = false;
					while( i1 + SharedData.itemsVisibleCount - 1 <= lengthBuff ){
						comboBoxGroup.Items.Add( i1.ToString() + "-" + (i1+SharedData.itemsVisibleCount-1).ToString() );
						// Selects the entry whose first row matches the page being shown.
						if( fromBuff == i1 ) comboBoxGroup.SelectedIndex = itemNr;
						i1 = i1 + SharedData.itemsVisibleCount;
						itemNr = itemNr + 1;
					}
					// Adds the partial last page. When the row count is an exact multiple of the
					// page size, such as 100 rows with pages of 50, nothing is added.
					if( i1-1 < lengthBuff ) {
						comboBoxGroup.Items.Add( i1.ToString() + "-" + lengthBuff.ToString() );
						if( fromBuff == i1 ){
							comboBoxGroup.SelectedIndex = itemNr;
							toBuff = lengthBuff;
						}
					}
					//Ustawiamy liste i ilośc dostępnych dokumentów
					labelInfo2.Text = rm.GetString("DataForm.labelInfo2Display").Replace("$list$", lengthBuff.ToString());
					// Status text returns to normal and shows the total number of rows.
					labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
					labelInfo2.ForeColor = System.Drawing.SystemColors.ControlText;
					// Ascending (1) shows array rows fromBuff-1 up to toBuff-1 in order.
					if( sortTypeOutSent == 1 ){
						for(i=(fromBuff-1); i<toBuff; i++){
							//Wyświetlamy nazwy typu dokumentu (w przyszłości można przenieść będzie wykorzystane w XSLT), nazwę pliku, jego numer wpisany w pliku i numer zewnętrzny wpisany w pliku
							docItem = new ListViewItem( docList[i,0] );
							docItem.SubItems.Add( docList[i,1] );
							docItem.SubItems.Add( docList[i,2] );
							docItem.SubItems.Add( docList[i,3] );
							docItem.SubItems.Add( docList[i,4] );
							docItem.SubItems.Add( docList[i,5] );
							// Column 6, the document date, is shown as a short date when it
							// parses; otherwise the raw text is kept, and an empty value stays
							// empty.
							if( docList[i,6].Length>0 ) {
								try { docItem.SubItems.Add( DateTime.Parse(docList[i,6]).ToShortDateString() ); } catch { docItem.SubItems.Add( docList[i,6] ); }
							} else {	
								docItem.SubItems.Add( docList[i,6] );
							}
							docItem.SubItems.Add( docList[i,7] );
							docItem.SubItems.Add( docList[i,8] );
							// The status-change time from column 13 goes before the time from
							// column 9, so here the display order differs from the array order.
							if( docList[i,13].Length>0 ) {
								try { 
									DateTime dateBuff;	
									dateBuff = DateTime.Parse(docList[i,13]);
									docItem.SubItems.Add( dateBuff.ToShortDateString() + " " + dateBuff.ToLongTimeString() );
								} catch { docItem.SubItems.Add( docList[i,13] ); }
							} else {
								docItem.SubItems.Add( docList[i,13] );
							}
							if( docList[i,9].Length>0 ) {
								try { 
									DateTime	dateBuff;	
									dateBuff = DateTime.Parse(docList[i,9]);
									docItem.SubItems.Add( dateBuff.ToShortDateString() + " " + dateBuff.ToLongTimeString() );
								} catch { docItem.SubItems.Add( docList[i,9] ); }
							} else {
								docItem.SubItems.Add( docList[i,9] );
							}
							// Sub-items 11 to 13 take columns 10 to 12. Sub-item 13 (column 12) is
							// what listViewDocsOUT_DoubleClick uses to locate the file.
							docItem.SubItems.Add( docList[i,10] );
							docItem.SubItems.Add( docList[i,11] );
							docItem.SubItems.Add( docList[i,12] );
							listViewDocsOUT.Items.Add(docItem);
						}
					} else {
						// Descending counts from the end of the array. With 120 rows, page 51-100
						// walks i from 69 down to 20, and the last page walks from 19 down to 0,
						// so every page still gets its rows.
						for(i=docList.GetLength(0)-fromBuff; i>docList.GetLength(0)-toBuff-1; i--){
							//Wyświetlamy nazwy typu dokumentu (w przyszłości można przenieść będzie wykorzystane w XSLT), nazwę pliku, jego numer wpisany w pliku i numer zewnętrzny wpisany w pliku
							docItem = new ListViewItem( docList[i,0] );
							docItem.SubItems.Add( docList[i,1] );
							docItem.SubItems.Add( docList[i,2] );
							docItem.SubItems.Add( docList[i,3] );
							docItem.SubItems.Add( docList[i,4] );
							docItem.SubItems.Add( docList[i,5] );
							if( docList[i,6].Length>0 ) {
								try { docItem.SubItems.Add( DateTime.Parse(docList[i,6]).ToShortDateString() ); } catch { docItem.SubItems.Add( docList[i,6] ); }
							} else {
								docItem.SubItems.Add( docList[i,6] );
							}
							docItem.SubItems.Add( docList[i,7] );
							docItem.SubItems.Add( docList[i,8] );
							if( docList[i,13].Length>0 ) {
								try { 
									DateTime dateBuff;	
									dateBuff = DateTime.Parse(docList[i,13]);
									docItem.SubItems.Add( dateBuff.ToShortDateString() + " " + dateBuff.ToLongTimeString() );
								} catch { docItem.SubItems.Add( docList[i,13] ); }
							} else {
								docItem.SubItems.Add( docList[i,13] );
							}
							if( docList[i,9].Length>0 ) {
								try { 
									DateTime	dateBuff;	
									dateBuff = DateTime.Parse(docList[i,9]);
									docItem.SubItems.Add( dateBuff.ToShortDateString() + " " + dateBuff.ToLongTimeString() );
								} catch { docItem.SubItems.Add( docList[i,9] ); }
							} else {
								docItem.SubItems.Add( docList[i,9] );
							}
							docItem.SubItems.Add( docList[i,10] );
							docItem.SubItems.Add( docList[i,11] );
							docItem.SubItems.Add( docList[i,12] );
							listViewDocsOUT.Items.Add(docItem);
						}
					}
				} else {
					//Ustawiamy jakies domyślne wartości
					comboBoxGroup.Enabled = false;
					// Nothing was read (normal mode with a null result, or archive mode with no
					// pending search): the page combo is disabled and the start hint is shown.
					labelInfo2.Text = rm.GetString(this.Name + ".labelInfo2Start");
					labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
					labelInfo2.ForeColor = System.Drawing.SystemColors.ControlText;
				}
			} catch(ThreadAbortException exception) {
				// An abort from a newer refresh lands here and is only logged at debug level. Any
				// other exception ends the worker without a message, leaving the list as far as it
				// was filled.
				lock (typeof(ECLogger)) { // blokujemy drugim wątkom i procesom wejście do tego fragmentu kodu
					ECLogger.logClient(ECLogger.DEBUG, "DataForm.fillDocsIN", "ECLogger.Error.log.DataForm5", new string[1] {exception.Message});
				}
				return;
			} catch(Exception) {
				return;
			}
		}
		
		//Metoda odczytuje ze wskazanego pliku i załada do danego pliku dokumenty
		private void fillDocsIn()
		{
			// Same flow as fillDocsOut, for received entries. Its row layout has status in column
			// 7, control number in 8, receive time in 9, ID in 10 and file name in 11;
			// listViewDocsIN_DoubleClick opens the file name.
			ListViewItem	docItem;
			int i;
			try{
				//Ustawiamy odpowiednie wartości jezyka
				System.Threading.Thread.CurrentThread.CurrentUICulture = parent.Culture;
				labelInfo2.Text = rm.GetString("DataForm.labelInfo2Processing");
				labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				labelInfo2.ForeColor = System.Drawing.Color.Red;
				// Normal mode reads only when docList is null, so paging and re-sorting reuse the
				// rows.
				if( !menuItemArchive.Checked ){
					//Pobieramy wszystkie dokumenty i ustawiamy
					if( docList == null ) {
						String prepateDateBuff = "";
						if( filterDocDate != null && filterDocDate.Length>0 ){
							try { prepateDateBuff = DateTime.Parse(filterDocDate).ToString("yyyy-MM-dd"); } catch { prepateDateBuff = ""; }
						}
						// The filters are passed the same way as for sent entries, with the date
						// as yyyy-MM-dd or empty.
						docList = XMLProcessing.getInEntries(fileName, filterDocNr, prepateDateBuff);
						//W XMLProcessing.getInEntries pobiera status R - zmieniamy go na A
						if( docList!=null ){
							// After this mapping, the status column shows any value other than "A"
							// as new, in blue.
							for(int i1=0; i1<docList.GetLength(0); i1++){
								//Status dokumentu - R oznacza że dokument został odczytany i oczekuje na jakiś ruch
								if( docList[i1,7].Equals("R" ) ) docList[i1,7] = "A";
							}
						}
					}
				} else {
					if( archSearchNow ){
						//Ustawiamy na new, bo znowu chcemy wyszukac
						docList = null;
						//Dodatkowe sprawdzanie z danymi które wpisał użytkownik
						if( archSearchNow ) docList = XMLProcessing.getInEntriesFromArchive(fileName, checkBoxArchDocNr.Checked, checkBoxArchDocDate.Checked, checkBoxArchDocSendReceiveDate.Checked, archDocNr, archDocDateFrom, archDocDateTo, archDocSendReceiveDateFrom+" 00:00:00", archDocSendReceiveDateTo+" 23:59:59");
						archSearchNow = false;
						//Dokumenty z archiwum oznaczamy jako odczytane
						if( docList!=null ){
							for(int i1=0; i1<docList.GetLength(0); i1++){
								// Every archived entry is marked "A", so archive results never
								// show as new.
								docList[i1,7] = "A";			
							}
						}
					} else {
						//Tutaj nic nie odczytujemy czekamy aż zostanie wpisany jakiś parametr do szukania
					}
				}
				//Sortujemy tablice po odpowiedniej kolumnie
				if(sortChange){
					// The cases pass column pairs: 0 is document date with receive time, 1 is
					// control number with date, 2 is number with receive time, and 3 is file name
					// with receive time.
					switch(sortByInToRecived) {
						case 0: //Data dokumentu
							docList = util.sortTables(docList, 6, 9);
							break;
						case 1: //Numer zewnętrzny
							docList = util.sortTables(docList, 8, 6);
							break;
						case 2: //Numer dokumentu
							docList = util.sortTables(docList, 5, 9);
							break;
						case 3: //nazwa pliku
							docList = util.sortTables(docList, 11, 9);
							break;
					}
					lock (typeof(ECLogger)) { // blokujemy drugim wątkom i procesom wejście do tego fragmentu kodu
						ECLogger.logClient(ECLogger.DEBUG, "DataForm.fillDocumentsList", "ECLogger.Error.log.DataForm4", null);
					}
				}
				//Ustawiamy numer dokumentu od którego zaczynamy wyświetlać dokumenty
				if( docList!=null ){
					//Oblicznie ile mamy plików wyswietlic
					int	itemNr = 0;
					// Paging works as in fillDocsOut, including the partial last page and the
					// reversed walk for descending order.
					int i1 = 1;
					int fromBuff = from+1;
					int toBuff = from+SharedData.itemsVisibleCount;
					int	lengthBuff = docList.GetLength(0);
					if( lengthBuff > 0 ) comboBoxGroup.Enabled = true ; else comboBoxGroup.Enabled = false;
					while( i1 + SharedData.itemsVisibleCount - 1 <= lengthBuff ){
						comboBoxGroup.Items.Add( i1.ToString() + "-" + (i1+SharedData.itemsVisibleCount-1).ToString() );
						if( fromBuff == i1 ) comboBoxGroup.SelectedIndex = itemNr;
						i1 = i1 + SharedData.itemsVisibleCount;
						itemNr = itemNr + 1;
					}
					if( i1-1 < lengthBuff ){
						comboBoxGroup.Items.Add( i1.ToString() + "-" + lengthBuff.ToString() );
						if( fromBuff == i1 ){ 
							comboBoxGroup.SelectedIndex = itemNr;
							toBuff = lengthBuff;
						}
					}
					//Ustawiamy liste i ilośc dostępnych dokumentów
					labelInfo2.Text = rm.GetString(this.Name + ".labelInfo2Display").Replace("$list$", lengthBuff.ToString());
					labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
					labelInfo2.ForeColor = System.Drawing.SystemColors.ControlText;
					// Same ascending and descending walks as the sent list.
					if( sortTypeInToRecived == 1 ){
						for(i=(fromBuff-1); i<toBuff; i++){
							//Wyświetlamy nazwy typu dokumentu (w przyszłości można przenieść będzie wykorzystane w XSLT), nazwę pliku, jego numer wpisany w pliku i numer zewnętrzny wpisany w pliku
							docItem = new ListViewItem( docList[i,0] );
							//Wyswietlamy dokumenty ktore przyszly z MELRENEX do nas
							docItem.SubItems.Add( docList[i,1] );
							docItem.SubItems.Add( docList[i,2] );
							docItem.SubItems.Add( docList[i,3] );
							docItem.SubItems.Add( docList[i,4] );
							docItem.SubItems.Add( docList[i,5] );
							if( docList[i,6].Length>0 ) {
								try { docItem.SubItems.Add( DateTime.Parse(docList[i,6]).ToShortDateString() ); } catch { docItem.SubItems.Add( docList[i,6] ); }
							} else {	
								docItem.SubItems.Add( docList[i,6] );
							}
							// The status sub-item is a translated text, not the stored code.
							if( docList[i,7].Equals("A") ) {
								docItem.SubItems.Add( rm.GetString("DataForm.statusDocRead") );
							} else {
								docItem.SubItems.Add( rm.GetString("DataForm.statusDocNew") );
								docItem.ForeColor = System.Drawing.Color.Blue;
							}
							// Control number, receive time, ID and file name fill the last four
							// columns.
							docItem.SubItems.Add( docList[i,8] );
							if( docList[i,9].Length>0 ) {
								try { 
									DateTime	dateBuff;
									dateBuff = DateTime.Parse(docList[i,9]);
									docItem.SubItems.Add( dateBuff.ToShortDateString() + " " + dateBuff.ToLongTimeString() );
								} catch { docItem.SubItems.Add( docList[i,9] ); }
							} else {
								docItem.SubItems.Add( docList[i,9] );
							}
							docItem.SubItems.Add( docList[i,10] );
							docItem.SubItems.Add( docList[i,11] );
							listViewDocsIN.Items.Add(docItem);
						}
					} else {
						for(i=docList.GetLength(0)-fromBuff; i>docList.GetLength(0)-toBuff-1; i--){
							//Wyświetlamy nazwy typu dokumentu (w przyszłości można przenieść będzie wykorzystane w XSLT), nazwę pliku, jego numer wpisany w pliku i numer zewnętrzny wpisany w pliku
							docItem = new ListViewItem( docList[i,0] );
							//Wyswietlamy dokumenty ktore przyszly z MELRENEX do nas
							docItem.SubItems.Add( docList[i,1] );
							docItem.SubItems.Add( docList[i,2] );
							docItem.SubItems.Add( docList[i,3] );
							docItem.SubItems.Add( docList[i,4] );
							docItem.SubItems.Add( docList[i,5] );
							if( docList[i,6].Length>0 ) {
								try { docItem.SubItems.Add( DateTime.Parse(docList[i,6]).ToShortDateString() ); } catch { docItem.SubItems.Add( docList[i,6] ); }
							} else {	
								docItem.SubItems.Add( docList[i,6] );
							}
							if( docList[i,7].Equals("A") ) {
								docItem.SubItems.Add( rm.GetString("DataForm.statusDocRead") );
							} else {
								docItem.SubItems.Add( rm.GetString("DataForm.statusDocNew") );
								docItem.ForeColor = System.Drawing.Color.Blue;
							}
							docItem.SubItems.Add( docList[i,8] );
							if( docList[i,9].Length>0 ) {
								try { 
									DateTime	dateBuff;
									dateBuff = DateTime.Parse(docList[i,9]);
									docItem.SubItems.Add( dateBuff.ToShortDateString() + " " + dateBuff.ToLongTimeString() );
								} catch { docItem.SubItems.Add( docList[i,9] ); }
							} else {
								docItem.SubItems.Add( docList[i,9] );
							}
							docItem.SubItems.Add( docList[i,10] );
							docItem.SubItems.Add( docList[i,11] );
							listViewDocsIN.Items.Add(docItem);
						}
					}
					//Zmuszamy do odświeżenia obrazu
					listViewDocsIN.Refresh();
				} else {
					//Ustawiamy jakies domyślne wartości
					comboBoxGroup.Enabled = false;
					// Start hint when nothing was read.
					labelInfo2.Text = rm.GetString("DataForm.labelInfo2Start");
					labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
					labelInfo2.ForeColor = System.Drawing.SystemColors.ControlText;
				}
			} catch(ThreadAbortException exception) {
				// An abort from a newer refresh is logged at debug level; other exceptions end the
				// worker without a message.
				lock (typeof(ECLogger)) { // blokujemy drugim wątkom i procesom wejście do tego fragmentu kodu
					ECLogger.logClient(ECLogger.DEBUG, "DataForm.fillDocsIN", "ECLogger.Error.log.DataForm5", new string[1] {exception.Message});
				}
				return;
			} catch(Exception) {
				return;
			}
		}

		//Metoda odczytuje ze wskazanego pliku i załada do danego pliku dokumenty
		private void fillDocsDir()
		{
			// Lists the folder in fileName through util.getDirListing and shows one page in
			// listViewFolderView. The first four columns come from row columns 0 to 3, and column
			// 2 is shown as date and time when it parses. docList is reused while set, as in the
			// other workers.
			ListViewItem	docItem;
			int i;
			try{
				//Ustawiamy odpowiednie wartości jezyka
				System.Threading.Thread.CurrentThread.CurrentUICulture = parent.Culture;
				labelInfo2.Text = rm.GetString("DataForm.labelInfo2Processing");
				labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				labelInfo2.ForeColor = System.Drawing.Color.Red;
				//Pobieramy wszystkie dokumenty i ustawiamy
				if( docList == null ) docList = util.getDirListing(fileName, null);
				//Sortujemy tablice po odpowiedniej kolumnie
				if(sortChange){
					// Case 0 sorts by name (column 0) alone; case 1 sorts by column 2 and then by
					// name.
					switch(sortByDirs) {
						case 0: //Nazwa pliku
							docList = util.sortTables(docList, 0);
							break;
						case 1: //Data dokumentu
							docList = util.sortTables(docList, 2, 0);
							break;
					}
					// A debug entry records each re-sort.
					lock (typeof(ECLogger)) { // blokujemy drugim wątkom i procesom wejście do tego fragmentu kodu
						ECLogger.logClient(ECLogger.DEBUG, "DataForm.fillDocumentsList", "ECLogger.Error.log.DataForm4", null);
					}
				}
				//Ustawiamy numer dokumentu od którego zaczynamy wyświetlać dokumenty
				if( docList!=null ){
					//Oblicznie ile mamy plików wyswietlic
					int	itemNr = 0;
					// Paging works as in fillDocsOut: full pages first, then a partial last page
					// if rows remain.
					int i1 = 1;
					int fromBuff = from+1;
					int toBuff = from+SharedData.itemsVisibleCount;
					int	lengthBuff = docList.GetLength(0);
					if( lengthBuff > 0 ) comboBoxGroup.Enabled = true ; else comboBoxGroup.Enabled = false;
					while( i1 + SharedData.itemsVisibleCount - 1 <= lengthBuff ){
						comboBoxGroup.Items.Add( i1.ToString() + "-" + (i1+SharedData.itemsVisibleCount-1).ToString() );
						if( fromBuff == i1 ) comboBoxGroup.SelectedIndex = itemNr;
						i1 = i1 + SharedData.itemsVisibleCount;
						itemNr = itemNr + 1;
					}
					if( i1-1 < lengthBuff ){
						comboBoxGroup.Items.Add( i1.ToString() + "-" + lengthBuff.ToString() );
						if( fromBuff == i1 ){ 
							comboBoxGroup.SelectedIndex = itemNr;
							toBuff = lengthBuff;
						}
					}
					//Ustawiamy liste i ilośc dostępnych dokumentów
					labelInfo2.Text = rm.GetString("DataForm.labelInfo2Display").Replace("$list$", lengthBuff.ToString());
					labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
					labelInfo2.ForeColor = System.Drawing.SystemColors.ControlText;
					// Ascending is the starting direction for folders, because sortTypeDirs starts
					// at 1.
					if( sortTypeDirs == 1 ){
						for(i=(fromBuff-1); i<toBuff; i++){
							docItem = new ListViewItem( docList[i,0] );
							docItem.SubItems.Add( docList[i,1] );
							// An unparsable date keeps its raw text, and an empty value stays
							// empty.
							if( docList[i,2].Length>0 ) {
								try {
									DateTime	dateBuff;
									dateBuff = DateTime.Parse(docList[i,2]);
									docItem.SubItems.Add( dateBuff.ToShortDateString() + " " + dateBuff.ToLongTimeString() );
								} catch { docItem.SubItems.Add( docList[i,2] ); }
							} else {
								docItem.SubItems.Add( docList[i,2] );
							}
							docItem.SubItems.Add( docList[i,3] );
							listViewFolderView.Items.Add(docItem);
						}
					} else {
						for(i=docList.GetLength(0)-fromBuff; i>docList.GetLength(0)-toBuff-1; i--){
							docItem = new ListViewItem( docList[i,0] );
							docItem.SubItems.Add( docList[i,1] );
							if( docList[i,2].Length>0 ) {
								try {
									DateTime	dateBuff;
									dateBuff = DateTime.Parse(docList[i,2]);
									docItem.SubItems.Add( dateBuff.ToShortDateString() + " " + dateBuff.ToLongTimeString() );
								} catch { docItem.SubItems.Add( docList[i,2] ); }
							} else {
								docItem.SubItems.Add( docList[i,2] );
							}
							docItem.SubItems.Add( docList[i,3] );
							listViewFolderView.Items.Add(docItem);
						}
					}
				} else {
					//Ustawiamy jakies domyślne wartości
					comboBoxGroup.Enabled = false;
					labelInfo2.Text = rm.GetString("DataForm.labelInfo2Start");
					labelInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
					labelInfo2.ForeColor = System.Drawing.SystemColors.ControlText;
				}
			} catch(ThreadAbortException exception) {
				// An abort from a newer refresh is logged; other exceptions end the worker without
				// a message.
				lock (typeof(ECLogger)) { // blokujemy drugim wątkom i procesom wejście do tego fragmentu kodu
					ECLogger.logClient(ECLogger.DEBUG, "DataForm.fillDocsDir", "ECLogger.Error.log.DataForm5", new string[1] {exception.Message});
				}
				return;
			} catch(Exception) {
				return;
			}
		}

		/// <summary>
		/// Opens the entry's file with the program registered for its type, through Process.Start
		/// on a file path. The path is dirName, then the first seven characters of the last column,
		/// then the full value: "ABCDEFG12.xml" under dirName D becomes D\ABCDEFG\ABCDEFG12.xml.
		/// </summary>
		private void listViewDocsOUT_DoubleClick(object sender, System.EventArgs e)
		{
			//Otwiera dokument np. XML aby sprawdzić zawartość, dla obu plików korzystamy z skojarzenia nazwy z plikiem
			if( dirName != null ) {
				ListViewItem	selectedDoc = listViewDocsOUT.SelectedItems[0];
				String				fileToOpen= selectedDoc.SubItems[13].Text;
				if( fileToOpen!=null ){
					//Dodajemy ścieżkę
					fileToOpen = dirName + "\\" + fileToOpen.Substring(0,7) + "\\" + fileToOpen;
					//Sprawdzamy czy istnieje i otwieramy
					if( File.Exists(fileToOpen) ){
						// A failure to start is shown with the file name and the error; a missing
						// file gets its own message.
						try {
							Process.Start(fileToOpen);
						} catch(Exception exception) {
							MessageBox.Show(rm.GetString(this.Name + ".messageBoxDesc4").Replace("$filename$", fileToOpen).Replace("$exception$", exception.Message), rm.GetString(this.Name + ".messageBox4"),MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					} else {
						MessageBox.Show(rm.GetString(this.Name + ".messageBoxDesc5").Replace("$filename$", fileToOpen), rm.GetString(this.Name + ".messageBox5"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		private void listViewDocsIN_DoubleClick(object sender, System.EventArgs e)
		{
			//Otwiera dokument np. XML aby sprawdzić zawartość, dla obu plików korzystamy z skojarzenia nazwy z plikiem
			if( dirName != null ) {
				ListViewItem	selectedDoc = listViewDocsIN.SelectedItems[0];
				String				fileToOpen= selectedDoc.SubItems[11].Text;
				if( fileToOpen!=null ){
					// Outside archive mode the file lies directly in the relation folder. In
					// archive mode it lies under archiwum\<first seven characters>\, the same
					// layout as the outgoing archive.
					if( !menuItemArchive.Checked ) {
						//Dodajemy ścieżkę
						fileToOpen = dirName + "\\" + fileToOpen;
					} else {
						//Dodajemy ścieżkę
						fileToOpen = dirName + "\\archiwum\\" + fileToOpen.Substring(0,7) + "\\" + fileToOpen;
					}
					//Sprawdzamy czy istnieje i otwieramy
					if( File.Exists(fileToOpen) ){
						try {
							Process.Start(fileToOpen);
						} catch(Exception exception) {
							MessageBox.Show(rm.GetString(this.Name + ".messageBoxDesc6").Replace("$filename$", fileToOpen).Replace("$exception$", exception.Message), rm.GetString(this.Name + ".messageBox6"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					} else {
						MessageBox.Show(rm.GetString(this.Name + ".messageBoxDesc7").Replace("$filename$", fileToOpen), rm.GetString(this.Name + ".messageBox7"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		private void listViewFolderView_DoubleClick(object sender, System.EventArgs e)
		{
			//Otwiera dokument np. IN lub OUT aby można sprawdzić zawartość, dla obu plików korzystamy z skojarzenia nazwy z plikiem
			if( dirName != null ) {
				// The folder view opens dirName\<name>. Both messages include the name, and the
				// missing-file message also includes the folder.
				ListViewItem	selectedDoc = listViewFolderView.SelectedItems[0];
				String				fileToOpen = selectedDoc.SubItems[0].Text;
				if( fileToOpen!=null ){
					//Dodajemy ścieżkę
					if( File.Exists(dirName + "\\" + fileToOpen ) ){
						try {
							Process.Start(dirName + "\\" + fileToOpen);
						} catch(Exception exception) {
							MessageBox.Show(rm.GetString(this.Name + ".messageBoxDesc8").Replace("$filename$", fileToOpen).Replace("$exception$", exception.Message), rm.GetString(this.Name + ".messageBox8"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					} else {
						MessageBox.Show(rm.GetString(this.Name + ".messageBoxDesc9").Replace("$filename$", fileToOpen).Replace("$dirname$", dirName), rm.GetString(this.Name + ".messageBox9"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		private void comboBoxFiles_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Remembers the chosen file for the current log kind, so returning to that view shows
			// it again, and then restarts the reader on it.
			if( menuItemErrorsList.Checked ) {
				fNameE = comboBoxFiles.Items[comboBoxFiles.SelectedIndex].ToString();
			} else if( menuItemActivitiesList.Checked ) {
				fNameA = comboBoxFiles.Items[comboBoxFiles.SelectedIndex].ToString();
			} else if( menuItemClientList.Checked ) {
				fNameC = comboBoxFiles.Items[comboBoxFiles.SelectedIndex].ToString();
			}
			
			//Zabijamy wątek wypelniający logi
			if(logList != null) {
				try {
					logList.Abort();
					logList = null;
				} catch (Exception) {}
			}
			//Uaktywniamy wątek wypelniający orginalną listę logów
			ThreadStart docThreadStart = new ThreadStart(this.fillLogsList);
			logList = new Thread(docThreadStart);
			logList.Start();
		}

		private void comboBoxFilterType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Remembers the level for the current log kind and restarts the reader, which reads
			// the file again from its start with the new filter.
			if( menuItemErrorsList.Checked ) {
				fTypeE = comboBoxFilterType.SelectedIndex;
			} else if( menuItemActivitiesList.Checked ) {
				fTypeA = comboBoxFilterType.SelectedIndex;
			} else if( menuItemClientList.Checked ) {
				fTypeC = comboBoxFilterType.SelectedIndex;
			}
			//Zabijamy wątek wypelniający logi
			if(logList != null) {
				try {
					logList.Abort();
					logList = null;
				} catch (Exception) {}
			}
			//Uaktywniamy wątek wypelniający orginalną listę logów
			ThreadStart docThreadStart = new ThreadStart(this.fillLogsList);
			logList = new Thread(docThreadStart);
			logList.Start();

		}

		private void buttonThreadControl_Click(object sender, System.EventArgs e)
		{
			// If the reader is running (flag 1), stop it and show the refresh caption. Otherwise
			// start a fresh reader, which sets flag 1 and the stop caption itself.
			if( flagThreadControl==1 ){
				//Zabijamy wątek wypelniający logi
				if(logList != null) {
					try {
						logList.Abort();
						logList = null;
					} catch (Exception) {}
					buttonThreadControl.Text = rm.GetString(this.Name + ".buttonThreadControlRefresh");
					flagThreadControl = 0;
					labelThreadControl.Text = "";
				}
				// The flag is set to 0 even when no worker existed.
				flagThreadControl = 0;
			} else {
				//Zabijamy wątek wypelniający logi
				if(logList != null) {
					try {
						logList.Abort();
						logList = null;
					} catch (Exception) {}
				}
				//Uaktywniamy wątek wypelniający orginalną listę logów
				ThreadStart docThreadStart = new ThreadStart(this.fillLogsList);
				logList = new Thread(docThreadStart);
				logList.Start();
			}
		}
		
		/// <summary>
		/// Runs on the logList thread and follows one log file. Control changes happen in Invoke
		/// blocks on the UI thread, while reading and sleeping stay on the worker. At the end of
		/// the newest file it sleeps three seconds and reads on; an older file is read once, and
		/// then the reader stops.
		/// </summary>
		public void fillLogsList()
		{
			String		buff = "";
			String		line = null;
			// Holds the ';' fields of the current line. This local hides the menu Hashtable field
			// of the same name.
			String [] itemList = null;
			ListViewItem	item = null;
			FileStream	fs = null;
			StreamReader	sr = null;
			try {
				//Ustawiamy odpowiednie wartości jezyka
				System.Threading.Thread.CurrentThread.CurrentUICulture = parent.Culture;
				
				//Sprawdzamy jakie logi chcemy wyświetlic i dopasowujemy do tego odpowiednie parametry
				String	logPath = "";
				String	nameMask = null;
				String	prefix = "";
				// Level index; 3 shows every level until the checked view supplies its own value.
				int	fType = 3;
				// logLevel and textColor carry over from the previous line. A line with fewer than
				// four fields keeps the last level, and a one-field line also keeps the last
				// colour, so continuation lines follow the line they belong to.
				int	logLevel = 0;
				Color	textColor = SystemColors.WindowText;
		
				String[,] rozListing = null;
				int itemIndex = 0;
				// The controls are changed on the window's thread: Mono's X11 driver hangs when
				// another thread scrolls them.
				this.Invoke((MethodInvoker)delegate {
				// This block runs synchronously on the UI thread. logPath, prefix, nameMask and
				// fType are captured variables, so the worker sees their new values after Invoke
				// returns.
				if( menuItemErrorsList.Checked ){
					logPath = ECLogger.logger_errorsPath;
					prefix = ECLogger.logger_errorsFilePrefix + "-";
					nameMask = fNameE;
					fType = fTypeE;
					labelInfoLogs.Text = rm.GetString(this.Name + ".labelInfoLogsError");
				} else if( menuItemActivitiesList.Checked ){
					logPath = ECLogger.logger_activityPath;
					prefix = ECLogger.logger_activityFilePrefix + "-";
					nameMask = fNameA;
					fType = fTypeA;
					labelInfoLogs.Text = rm.GetString(this.Name + ".labelInfoLogsActivities");
				} else if( menuItemClientList.Checked ){
					logPath = ECLogger.logger_clientPath;
					prefix = ECLogger.logger_clientFilePrefix + "-";
					nameMask = fNameC;
					fType = fTypeC;
					labelInfoLogs.Text = rm.GetString(this.Name + ".labelInfoLogsCustomerError");
				}

				//Szukamy wszystkich plików w katalogu i wyświetlamy je od końca
				comboBoxFiles.Items.Clear();
				// Lists logPath through util.getDirListing, filtered with the log's prefix and
				// "-".
				rozListing = util.getDirListing(logPath, prefix);
				//Listujemy tylko pliki, bez podkatalogów
				comboBoxFiles.Items.Clear();
				comboBoxFiles.Text = "";
				itemIndex = 0;
				// The listing is walked from its last row to its first, so its last row becomes
				// combo item 0, the file the reader follows continuously.
				for(int i=rozListing.GetLength(0)-1; i>=0; i--){
					//Dodajemy nazwę pliku logów do listy
					comboBoxFiles.Items.Add( rozListing[i,0] );
					// A remembered file name is selected again if it is still in the listing.
					if( nameMask!=null && rozListing[i,0].Equals(nameMask) ) comboBoxFiles.SelectedIndex = itemIndex ;
					itemIndex++;
				}
				//Jezeli wybór nam nic nie podał ustawiamy domyślny
				if( comboBoxFiles.Items.Count > 0 && nameMask==null ) {
					// With no remembered file, item 0 is used.
					nameMask = comboBoxFiles.Items[0].ToString() ; comboBoxFiles.SelectedIndex = 0;
				}
				//Typ wyświetlanych logów
				comboBoxFilterType.SelectedIndex = fType;
				//Zawartość logów "INFO", "WARNING", "DEBUG", "ERROR"
				listViewLogs.Items.Clear();
				buttonThreadControl.Text = rm.GetString(this.Name + ".buttonThreadControlStop");
				// Marks the reader as running before reading starts; buttonThreadControl_Click
				// relies on this.
				flagThreadControl = 1;
				labelThreadControl.Text = rm.GetString(this.Name + ".labelThreadControlAutoRefreshing");
				});
				// With no log files, nameMask stays null and the worker ends after setting up the
				// controls.
				if( nameMask!=null ){
					//Otwieramy plik logów
					fs = new FileStream(logPath + "\\" + nameMask, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			    		// The file was opened read-only with FileShare.ReadWrite, so the logger
			    		// can keep writing while this reader holds it.
			    		sr = new StreamReader(fs);
					// Requests a new file listing on the next pass. It is set only after the wait
					// at the end of the newest file.
					bool flagRefresh = false;
					while( true )
					{
						if( flagRefresh ){
							//Odświeżamy listę plików logów
							rozListing = util.getDirListing(logPath, prefix);
							this.Invoke((MethodInvoker)delegate {
							// The combo is rebuilt only when the number of log files has changed,
							// for example when a new file appears; the selection follows nameMask.
							if( rozListing.GetLength(0) != comboBoxFiles.Items.Count ){
								//Listujemy wszystkie pliki w katalogu logów od końca
								comboBoxFiles.Items.Clear();
								comboBoxFiles.Text = "";
								itemIndex = 0;
								for(int i=rozListing.GetLength(0)-1; i>=0; i--){
									//Dodajemy nazwę pliku logów do listy
									comboBoxFiles.Items.Add( rozListing[i,0] );
									if( nameMask!=null && rozListing[i,0].Equals(nameMask) ) comboBoxFiles.SelectedIndex = itemIndex;
									itemIndex++;
								}
								//Jeżeli wybór nam nic nie podał ustawiamy domyślny
								if( comboBoxFiles.Items.Count > 0 && nameMask==null ) {
									nameMask = comboBoxFiles.Items[0].ToString() ; comboBoxFiles.SelectedIndex = 0 ;
								}
							}
							});
							flagRefresh = false;
						}
						// ReadLine returns null at the current end of the file and the stream
						// stays there, so lines written during the sleep are read afterwards.
						line = sr.ReadLine();
						// An empty line is handled like end of file: a three-second sleep and
						// nothing is added.
						if( line!=null && line.Length>0 ){
							// Peek returning -1 means this line is the last one available right
							// now.
							if( sr.Peek() == -1 ){
								buff = buff + line;
								// While ECLogger.logsBuffering is true, the last line is not
								// shown; it stays in buff and is joined to the next line read.
								if( !ECLogger.logsBuffering ){
									// Fields are date;level;sender;text. Fields after the fourth
									// are not shown, so text containing ';' is cut at its first
									// ';'.
									itemList = buff.Split(';');
									if( itemList!=null ) {
										bool visibleLine = true;
										try {
											if( itemList.Length>=4 ){
												// ERROR and WARNING lines are red, DEBUG lines gray,
												// and other levels use the window text colour.
												switch(itemList[1]){
													case "ERROR":
																textColor = Color.Red;
																break;
													case "WARNING":
																textColor = Color.Red;
																break;
													case "DEBUG":
																textColor = Color.Gray;
																break;
													default:
																textColor = SystemColors.WindowText;
																break;
												}
												// The level name is looked up in ECLogger.logLevels.
												// An unknown name makes the cast throw; the catch
												// sets logLevel to 0, and the line stays visible.
												logLevel = (int)ECLogger.logLevels[itemList[1]];
											}
											// With fType 1 (WARNING, ERROR), a line is shown only
											// when its level value is at most 1.
											visibleLine = (logLevel <= fType); //informuje czy wyswietlac dana linie logów
										} catch(Exception) { logLevel = 0; }
										if( visibleLine ) this.Invoke((MethodInvoker)delegate {
											//Dodaje do listy
											if( itemList.Length==1 ) {
												// Layout by field count: one field goes to the text
												// column, two to sender and text, three to date,
												// level and text, and four or more to all four
												// columns. Only one-field and four-plus lines take
												// the level colour.
												item = new ListViewItem( "" );
												item.SubItems.Add( "" );
												item.SubItems.Add( "" );
												item.SubItems.Add( itemList[0] );
												item.ForeColor = textColor;
												listViewLogs.Items.Add(item);
											} else if( itemList.Length==2 ) {
												item = new ListViewItem( "" );
												item.SubItems.Add( "" );
												item.SubItems.Add( itemList[0] );
												item.SubItems.Add( itemList[1] );
												listViewLogs.Items.Add(item);
											} else if( itemList.Length==3 ){
												item = new ListViewItem( itemList[0] );
												item.SubItems.Add( itemList[1] );
												item.SubItems.Add( "" );
												item.SubItems.Add( itemList[2] );
												listViewLogs.Items.Add(item);
											} else if( itemList.Length>=4 ){
												item = new ListViewItem( itemList[0] );
												item.SubItems.Add( itemList[1] );
												item.SubItems.Add( itemList[2] );
												item.SubItems.Add( itemList[3] );
												item.ForeColor = textColor;
												listViewLogs.Items.Add(item);
											}
										});
									}
									//Zerujemy bufor
									buff = "";
								}
								//Odświezamy liste jezeli cos się pojawiło nowego
								this.Invoke((MethodInvoker)delegate {
								// Scrolls to the newest line after each batch that reaches the
								// current end of the file.
								if(listViewLogs.Items.Count>0) listViewLogs.Items[listViewLogs.Items.Count-1].EnsureVisible();
								listViewLogs.Refresh();
								});
								//Sprawdzamy czy to ostatni plik
								if( nameMask.Equals(comboBoxFiles.Items[0].ToString()) ) {
									//Uśpienie na 3 sekundy
									Thread.Sleep(3000);
									// Only when the file is combo item 0 does the reader wait
									// three seconds and carry on, listing files again on the next
									// pass. For an older file, the thread control is set to
									// stopped and the loop ends.
									flagRefresh = true;
								} else {
									//Ustawiamy że jest wyłączony
									this.Invoke((MethodInvoker)delegate {
									buttonThreadControl.Text = rm.GetString(this.Name + ".buttonThreadControlRefresh");
									flagThreadControl = 0 ;
									labelThreadControl.Text = "";
									});
									break;
								}
							} else {
								// A line with more text after it is shown at once, without the
								// buffering check.
								buff = buff + line;
								//Dodaje do listy
								itemList = buff.Split(';');
								if( itemList==null ) continue;
								bool visibleLine = true;
								try {
									if( itemList.Length>=4 ){
										switch(itemList[1]){
											case "ERROR":
														textColor = Color.Red;
														break;
											case "WARNING":
														textColor = Color.Red;
														break;
											case "DEBUG":
														textColor = Color.Gray;
														break;
											default:
														textColor = SystemColors.WindowText;
														break;
										}
										logLevel = (int)ECLogger.logLevels[itemList[1]];
									}
									visibleLine = (logLevel <= fType); //informuje czy wyswietlac dana linie logów
								} catch(Exception) { logLevel = 0; }
								if( visibleLine ) this.Invoke((MethodInvoker)delegate {
									if( itemList.Length==1 ) {
										item = new ListViewItem( "" );
										item.SubItems.Add( "" );
										item.SubItems.Add( "" );
										item.SubItems.Add( itemList[0] );
										item.ForeColor = textColor;
										listViewLogs.Items.Add(item);
									} else if( itemList.Length==2 ) {
										item = new ListViewItem( "" );
										item.SubItems.Add( "" );
										item.SubItems.Add( itemList[0] );
										item.SubItems.Add( itemList[1] );
										listViewLogs.Items.Add(item);
									} else if( itemList.Length==3 ){
										item = new ListViewItem( itemList[0] );
										item.SubItems.Add( itemList[1] );
										item.SubItems.Add( "" );
										item.SubItems.Add( itemList[2] );
										listViewLogs.Items.Add(item);
									}else if( itemList.Length>=4 ){
										item = new ListViewItem( itemList[0] );
										item.SubItems.Add( itemList[1] );
										item.SubItems.Add( itemList[2] );
										item.SubItems.Add( itemList[3] );
										item.ForeColor = textColor;
										listViewLogs.Items.Add(item);
									}
								});
								//Zerujemy bufor
								buff = "";
							}
						} else {
							// Nothing new yet; wait three seconds and try again.
							Thread.Sleep(3000);
						}
					}
				}
			}
			catch(ThreadAbortException exception) {
				// An abort from a restart or from hiding lands here; the reader is closed so the
				// file handle is released.
				lock (typeof(ECLogger)) { // blokujemy drugim wątkom i procesom wejście do tego fragmentu kodu
					ECLogger.logClient(ECLogger.DEBUG, "DataForm.fillLogsList", "ECLogger.Error.log.DataForm5", new string[1] {exception.Message});
				}
				//Czyścimy zbedne rzeczy
				buff = null;
				line = null;
				itemList = null;
				item = null;
				if( sr != null ) sr.Close();
				sr = null;
				fs = null;
				return;
			} catch(Exception exception) {
				// Other errors are logged and shown in a message box, then the reader is closed
				// and the worker ends. Auto refresh does not restart by itself.
				lock (typeof(ECLogger)) { // blokujemy drugim wątkom i procesom wejście do tego fragmentu kodu
					ECLogger.logClient(ECLogger.WARNING, "DataForm.fillLogsList", "ECLogger.Error.log.DataForm2", new string[1] {exception.Message});
					ECLogger.logClient(ECLogger.DEBUG, "DataForm.fillLogsList", "ECLogger.Error.log.DataForm3", new string[2] {exception.Message, exception.StackTrace});
					MessageBox.Show(rm.GetString(this.Name + ".messageBoxDesc10").Replace("$exception$", exception.Message), rm.GetString(this.Name + ".messageBox10"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				//Czyścimy zbedne rzeczy
				buff = null;
				line = null;
				itemList = null;
				item = null;
				if( sr != null ) sr.Close();
				sr = null;
				fs = null;
				return;
			}
		}

		/// <summary>
		/// Writes status into the right-hand status bar panel.
		/// </summary>
		public void updateStatus(String status, String stateType)
		{
			//Ustawiamy status
			statusBarMain.Panels[1].Text = status;
		}

		private void DataForm_SizeChanged(object sender, System.EventArgs e)
		{
			// Same panel placement as the splitter handler, plus the sort and filter buttons: a
			// 720-pixel-wide form puts them at x 550 and 630.
			panelSort.Location = new Point(this.Size.Width - 280, splitterRelations.Location.Y + 30);
			panelFilter.Location = new Point(this.Size.Width - 280, splitterRelations.Location.Y + 30);
			panelFilterArch.Location = new Point(this.Size.Width - 370, splitterRelations.Location.Y + 30);
			buttonSort.Location = new Point(this.Size.Width - 170, 2);
			buttonFilter.Location = new Point(this.Size.Width - 90, 2);
		}

		private void menuItemConfig_Select(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem,
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".menuItemConfig_Select");
		}

		/// <summary>
		/// Each _Select and _MouseEnter handler here puts the resource text keyed
		/// DataForm.&lt;handler name&gt; into the left status panel. clearStatusBar empties it when
		/// the pointer reaches a neutral area.
		/// </summary>
		private void menuItemHide_Select(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".menuItemHide_Select");
		}

		private void menuItemRelationsList_Select(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".menuItemRelationsList_Select");
		}

		private void menuItemActivitiesList_Select(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".menuItemActivitiesList_Select");
		}

		private void menuItemErrorsList_Select(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".menuItemErrorsList_Select");
		}

		private void menuItemClientList_Select(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".menuItemClientList_Select");
		}

		private void menuIteMRefreshView_Select(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".menuIteMRefreshView_Select");
		}

		private void menuItemFind_Select(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".menuItemFind_Select");
		}

		private void menuItemRunAll_Select(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".menuItemRunAll_Select");
		}

		private void menuItemAbout_Select(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".menuItemAbout_Select");
		}

		private void listViewRelations_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".listViewRelations_MouseEnter");
		}

		private void listViewDocsOUT_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".listViewDocsOUT_MouseEnter");
		}

		private void listViewDocsIN_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".listViewDocsIN_MouseEnter");
		}

		private void listViewFolderView_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".listViewFolderView_MouseEnter");
		}

		private void buttonChangeList_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			if( inActive ) {
				// The hint depends on which of the four lists the switch button would leave.
				if( inReceived ) {
					statusBarPanelInfo.Text = rm.GetString(this.Name + ".buttonChangeList_MouseEnterXMLIN");
				} else {
					statusBarPanelInfo.Text = rm.GetString(this.Name + ".buttonChangeList_MouseEnterDOCIN");
				}
			} else {
				if( outSent ) {
					statusBarPanelInfo.Text = rm.GetString(this.Name + ".buttonChangeList_MouseEnterXMLOUT");
				} else {
					statusBarPanelInfo.Text = rm.GetString(this.Name + ".buttonChangeList_MouseEnterDOCOUT");
				}
			}
		}

		private void comboBoxGroup_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".comboBoxGroup_MouseEnter");
		}

		private void buttonSort_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".buttonSort_MouseEnter");
		}

		private void comboBoxSort_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".comboBoxSort_MouseEnter");
		}

		private void buttonSortType_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".buttonSortType_MouseEnter");
		}

		private void buttonFilter_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".buttonFilter_MouseEnter");
		}

		private void labelInfo_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			if( buttonChangeList.Visible) statusBarPanelInfo.Text = rm.GetString(this.Name + ".labelInfo_MouseEnter");
		}

		private void buttonAddFiles_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".buttonAddFiles_MouseEnter");
		}

		private void buttonFilterGo_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".buttonFilterGo_MouseEnter");
		}

		private void dateTimePickerFilterDocDate_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".dateTimePickerFilterDocDate_MouseEnter");
		}

		private void textBoxFilterDocNr_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".textBoxFilterDocNr_MouseEnter");
		}

		private void comboBoxFiles_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".comboBoxFiles_MouseEnter");
		}

		private void comboBoxFilterType_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			statusBarPanelInfo.Text = rm.GetString(this.Name + ".comboBoxFilterType_MouseEnter");
		}

		private void buttonThreadControl_MouseEnter(object sender, System.EventArgs e)
		{
			//Corzystamy z bazowego pliku tłumaczenia to oszczdza trochę zasobów bo raz wczytuje a nie za każdym razem
			//tak uzdadniamy to ze i tak sam program ma swoje tłumaczenia :)
			if( flagThreadControl==1 ){
				// One hint describes stopping the auto refresh and the other starting it, chosen
				// by flagThreadControl.
				statusBarPanelInfo.Text = rm.GetString(this.Name + ".buttonThreadControl_MouseEnter1");
			} else {
				statusBarPanelInfo.Text = rm.GetString(this.Name + ".buttonThreadControl_MouseEnter2");
			}
		}

		private void clearStatusBar(object sender, System.EventArgs e)
		{
			// Empties only the left hint panel; the status text on the right stays.
			statusBarPanelInfo.Text = "";
		}

		/// <summary>
		/// Column headers use keys of the form DataForm.&lt;listView&gt;.header&lt;index&gt;, for
		/// example DataForm.listViewLogs.header3 for the log text column. After that, every control
		/// in collect and every nested control gets its Text from
		/// DataForm.&lt;controlName&gt;.Text.
		/// </summary>
		public void iterateThroughControls(Control.ControlCollection collect){
			int i;
			//Ładujemy ustawienia lokalne
			for(i=0; i<this.listViewRelations.Columns.Count; i++){
				this.listViewRelations.Columns[i].Text = rm.GetString(this.Name + ".listViewRelations.header"+ this.listViewRelations.Columns[i].Index);
			}
			for(i=0; i<this.listViewLogs.Columns.Count; i++){
				this.listViewLogs.Columns[i].Text = rm.GetString(this.Name + ".listViewLogs.header"+ this.listViewLogs.Columns[i].Index);
			}
			for(i=0; i<this.listViewDocsOUT.Columns.Count; i++){
				this.listViewDocsOUT.Columns[i].Text = rm.GetString(this.Name + ".listViewDocsOUT.header"+ this.listViewDocsOUT.Columns[i].Index);
			}
			for(i=0; i<this.listViewDocsIN.Columns.Count; i++){
				this.listViewDocsIN.Columns[i].Text = rm.GetString(this.Name + ".listViewDocsIN.header"+ this.listViewDocsIN.Columns[i].Index);
			}
			for(i=0; i<this.listViewFolderView.Columns.Count; i++){
				this.listViewFolderView.Columns[i].Text = rm.GetString(this.Name + ".listViewFolderView.header"+ this.listViewFolderView.Columns[i].Index);
			}
			// The window title comes from DataForm.Text; in archive mode, menuItemArchive_Click
			// later switches it to DataForm.A.Text.
			this.Text = rm.GetString(this.Name + ".Text");
			foreach(Control ctl in collect){
				ctl.Text = rm.GetString(this.Name + "." + ctl.Name + ".Text");
				iterateThroughControlsRec(ctl.Controls);
			}
		}

		/// <summary>
		/// Recurses through child controls, so controls inside panels get translated too.
		/// </summary>
		private void iterateThroughControlsRec(Control.ControlCollection collect){
			foreach(Control ctl in collect){
				ctl.Text = rm.GetString(this.Name + "." + ctl.Name + ".Text");
				iterateThroughControlsRec(ctl.Controls);
			}
		}

		private void dateTimePickerArchDocDateFrom_ValueChanged(object sender, System.EventArgs e)
		{
		
		}

		private void menuItemView_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The key is built from the item's designer text before that text is replaced. "File"
		/// becomes DataForm.menuFile, and the separator "-" becomes DataForm.menu-.
		/// </summary>
		public void menuIterate(MainMenu mm){
			foreach (MenuItem mi in mm.MenuItems) {
				string tmp = mi.Text;
				mi.Text = rm.GetString(this.Name + ".menu" + mi.Text);
				// Hashtable.Add throws on an existing key, so this pass can run only once per
				// form.
				itemList.Add(this.Name + ".menu" + tmp, mi);
				itemIterate(mi);
			}
		}

		/// <summary>
		/// Recursive pass over sub-items, using the same key rule.
		/// </summary>
		public void itemIterate(MenuItem p_mi){
			foreach (MenuItem mi in p_mi.MenuItems) {
				string tmp = mi.Text;
				mi.Text = rm.GetString(this.Name + ".menu" + mi.Text);
				itemList.Add(this.Name + ".menu" + tmp, mi);
				itemIterate(mi);
			}
		}

		/// <summary>
		/// Reads every recorded menu key from rm again, so menus can be retranslated after their
		/// Text was already replaced. menuIterate must have run first.
		/// </summary>
		public void menuIterate2(){
			IDictionaryEnumerator en = itemList.GetEnumerator();
			while (en.MoveNext()) {
			MenuItem mi = (MenuItem)en.Value;
				string name = (string)en.Key;
				mi.Text = rm.GetString(name);
			}
		}

		/// <summary>
		/// Resets texts that depend on state in the current language. The log thread control shows
		/// as stopped, the switch button caption follows outSent, and the log title follows the
		/// checked log view.
		/// </summary>
		public void setTextForButtons(){
			buttonThreadControl.Text = rm.GetString(this.Name + ".buttonThreadControlRefresh");
			labelThreadControl.Text = "";
			flagThreadControl = 0;
			if( this.outSent ) {
				this.buttonChangeList.Text = rm.GetString(this.Name + ".buttonChangeListToBeSent");
			} else {
				this.buttonChangeList.Text = rm.GetString(this.Name + ".buttonChangeListSent");
			}
			if( this.menuItemErrorsList.Checked ) {
				this.labelInfoLogs.Text = rm.GetString(this.Name + ".labelInfoLogsError");
			} else if( this.menuItemActivitiesList.Checked ) {
				this.labelInfoLogs.Text = rm.GetString(this.Name + ".labelInfoLogsActivities");
			} else if( this.menuItemClientList.Checked ) {
				this.labelInfoLogs.Text = rm.GetString(this.Name + ".labelInfoLogsCustomerError");
			}
		}
	}
}
