/*
 * An abstract ASP.NET data-bound control that keeps chart options in view state and turns them
 * into a settings XML, a data XML and a Flash object tag, which it puts into the page through a
 * startup script. Render writes a placeholder div. GetFlashMarkup builds the flashvars from
 * GetSettingsXml and GetDataXml, or from external file URLs, and the script swaps the div content
 * for the object tag. GetSettingsXml creates a fresh instance of the runtime type to supply
 * defaults, and each Get...Xml section emits only values that differ from it; empty sections are
 * dropped. Derived classes supply MovieName and GetChartDataXml and can add nodes through
 * AppendSettingsXml.
 */
#region using
using System;
using System.Web;
using System.ComponentModel;
using System.Xml;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Configuration;
using System.IO;
using System.Text;
#endregion

namespace alvaTro
{
  /// <summary>
  /// Base class for charts
  /// </summary>
  public abstract class ChartBase : DataBoundControl
  {
    #region Checking key
    /// <summary>
    /// Returns false for any key that is malformed, including a null string. The key must split on
    /// dashes into exactly six parts. The first two parts must match fixed words regardless of
    /// case. The last three parts must parse as integers, and the sixth must equal the absolute
    /// value of a remainder computed from the fourth and fifth. The third part is never examined.
    /// </summary>
    private bool CheckKey(String keyString)
    {
      // Every failure in the block lands in the catch and becomes false instead of an exception.
      // That covers a null keyString, a non-numeric part (FormatException) and a number outside
      // the Int32 range (OverflowException).
      try
      {
        String[] keyArr = keyString.Split('-');
        // Six parts are required because the checks below index up to keyArr[5]; with fewer parts
        // the indexing would throw, and the catch would turn that into false anyway.
        if (keyArr.Length != 6)
          return false;
        // ToUpper makes this comparison case-insensitive; the same holds for the second part.
        if (keyArr[0].ToUpper() != "BRIBERO")
          return false; ;
        if (keyArr[1].ToUpper() != "NETL")
          return false; ;
        int a = Int32.Parse(keyArr[3]);
        int b = Int32.Parse(keyArr[4]);
        int c = Int32.Parse(keyArr[5]);
        // Math.Abs is needed because C# % keeps the sign of the dividend, so a negative
        // intermediate result would never match a non-negative sixth part. The arithmetic runs in
        // the default unchecked context, so very large parts wrap instead of throwing.
        return (Math.Abs((a * 8 - b * 7 + 1234) % 10000) == c);
      }
      catch
      {
        return false;
      }
    }
    /// <summary>
    /// Reads the whole file as the key. Any I/O error, such as a missing file or denied access, is
    /// caught and reported as false.
    /// </summary>
    private bool CheckKeyFile(String keyPath)
    {
      try
      {
        // Trim strips surrounding whitespace, so a trailing newline in the file does not end up
        // glued to the last numeric part.
        return CheckKey(File.ReadAllText(keyPath).Trim());
      }
      catch
      {
        return false;
      }
    }
    #endregion

    #region ExternalDataFileUrl
    /// <summary>
    /// URL of the external data file
    /// </summary>
    [Category("Externals")]
    [Editor(typeof(UrlEditor), typeof(UITypeEditor))]
    [Description("URL of the external data file")]
    public String ExternalDataFileUrl
    {
      // Like most properties here, it is stored in ViewState, so a value set in markup or code
      // survives postbacks once view state tracking has begun.
      get
      {
        // Unset gives null. GetFlashMarkup treats null or empty as "no external data file" and
        // then inlines GetDataXml instead.
        return (String)ViewState["ExternalDataFileUrl"];
      }
      set
      {
        ViewState["ExternalDataFileUrl"] = value;
      }
    }
    #endregion

    #region ExternalSettingsFileUrl
    /// <summary>
    /// URL of the external settings file
    /// </summary>
    [Category("Externals")]
    [Editor(typeof(UrlEditor), typeof(UITypeEditor))]
    [Description("URL of the external settings file")]
    public String ExternalSettingsFileUrl
    {
      get
      {
        // When this is null or empty the settings XML is inlined. When it is set, GetFlashMarkup
        // passes the resolved URL, and AppendSettingsToExternal decides whether inline settings go
        // along too.
        return (string)ViewState["ExternalSettingsFileUrl"];
      }
      set
      {
        ViewState["ExternalSettingsFileUrl"] = value;
      }
    }
    #endregion

    #region DataType
    /// <summary>
    /// External data file type (xml or csv)
    /// </summary>
    [DefaultValue(0)]
    [Category("Externals")]
    [Description("External data file type (xml or csv)")]
    public ChartDataTypes DataType
    {
      get
      {
        // The boxed value from ViewState is unboxed to the enum. When the key is absent, XML is
        // the value, and that matches the default instance, so no data_type node is emitted.
        return (ChartDataTypes)(ViewState["DataType"] ?? ChartDataTypes.XML);
      }
      set
      {
        ViewState["DataType"] = value;
      }
    }
    #endregion

    #region CSVSeparator
    /// <summary>
    /// CSV file data separator (you need it only if you are using csv file for your data)
    /// </summary>
    [DefaultValue(";")]
    [Category("Externals")]
    [Description("CSV file data separator (you need it only if you are using csv file for your data)")]
    public string CSVSeparator
    {
      get
      {
        // The ?? default means a missing entry reads as ";". GetGlobalSettingsXml writes
        // csv_separator only when the value differs from that.
        return (string)ViewState["CSVSeparator"] ?? ";";
      }
      set
      {
        ViewState["CSVSeparator"] = value;
      }
    }
    #endregion

    #region CSVSkipRows
    /// <summary>
    /// Number of leading CSV rows the chart is told to skip. It is written as skip_rows only when
    /// it is not 0.
    /// </summary>
    [Category("Externals")]
    [DefaultValue(0)]
    [Description("if you are using csv data type, you can set the number of rows which should be skipped here")]
    public int CSVSkipRows
    {
      get
      {
        // The default is an int literal, and the stored value is also an int, so the unboxing cast
        // matches in both cases.
        return (int)(ViewState["CSVSkipRows"] ?? 0);
      }
      set
      {
        ViewState["CSVSkipRows"] = value;
      }
    }
    #endregion

    #region AppendSettingsToExternal
    /// <summary>
    /// Whether this instance settings should be appended to settings in external settings file
    /// </summary>
    [Category("Externals")]
    [DefaultValue(false)]
    [Description("Whether this instance settings should be appended to settings in external settings file")]
    public bool AppendSettingsToExternal
    {
      get
      {
        // Read by GetFlashMarkup only when ExternalSettingsFileUrl is set. In that case true adds
        // the inline settings as additional_chart_settings next to the settings file URL.
        return (bool?)ViewState["AppendSettingsToExternal"] ?? false;
      }
      set
      {
        ViewState["AppendSettingsToExternal"] = value;
      }
    }
    #endregion

    #region ReloadDataInterval
    /// <summary>
    /// How often data should be reloaded (time in seconds). Works only when data is loaded from external file
    /// </summary>
    [Category("Externals")]
    [DefaultValue(0)]
    [Description("How often data should be reloaded (time in seconds). Works only when data is loaded from external file")]
    public int ReloadDataInterval
    {
      get
      {
        // Written as reload_data_interval whenever it is not 0. The code passes it through without
        // checking the range.
        return (int)(ViewState["ReloadDataInterval"] ?? 0);
      }
      set
      {
        ViewState["ReloadDataInterval"] = value;
      }
    }
    #endregion

    #region ShowPreloaderOnReload
    /// <summary>
    /// Whether to show preloader when data or settings are reloaded
    /// </summary>
    [Category("Externals")]
    [DefaultValue(false)]
    [Description("Whether to show preloader when data or settings are reloaded")]
    public bool ShowPreloaderOnReload
    {
      get
      {
        // Emitted as preloader_on_reload in lowercase text ("true"/"false") only when it differs
        // from false.
        return (bool)(ViewState["ShowPreloaderOnReload"] ?? false);
      }
      set
      {
        ViewState["ShowPreloaderOnReload"] = value;
      }
    }
    #endregion

    #region AddTimeStamp
    /// <summary>
    /// if true, a unique number will be added every time flash loads data. Mainly this feature is useful if you set ReloadDataInterval
    /// </summary>
    [Category("Externals")]
    [DefaultValue(false)]
    [Description("if true, a unique number will be added every time flash loads data. Mainly this feature is useful if you set ReloadDataInterval")]
    public bool AddTimeStamp
    {
      get
      {
        // Emitted as add_time_stamp only when set to true, because false is the default.
        return (bool)(ViewState["AddTimeStamp"] ?? false);
      }
      set
      {
        ViewState["AddTimeStamp"] = value;
      }
    }
    #endregion

    #region Precision
    /// <summary>
    /// Shows how many numbers should be shown after comma for calculated values
    /// </summary>
    [DefaultValue((byte)2)]
    [Description("Shows how many numbers should be shown after comma for calculated values (percents)")]
    public byte Precision
    {
      get
      {
        // The fallback is written as (byte)2 on purpose. A boxed int 2 could not be unboxed to
        // byte and would throw InvalidCastException.
        return (byte)(ViewState["Precision"] ?? (byte)2);
      }
      set
      {
        ViewState["Precision"] = value;
      }
    }
    #endregion

    #region ThousandsSeparator
    /// <summary>
    /// Thousands separator
    /// </summary>
    [DefaultValue(" ")]
    [Description("Thousands separator")]
    public String ThousandsSeparator
    {
      get
      {
        // A single space is the default, so thousands_separator appears in the settings only for
        // other values, including the empty string.
        return (String)ViewState["ThousandsSeparator"] ?? " ";
      }
      set
      {
        ViewState["ThousandsSeparator"] = value;
      }
    }
    #endregion

    #region DecimalSeparator
    /// <summary>
    /// Decimal separator
    /// </summary>
    [DefaultValue(",")]
    [Description("Decimal separator")]
    public String DecimalSeparator
    {
      get
      {
        // Emitted as decimals_separator only when it differs from ",".
        return (String)ViewState["DecimalSeparator"] ?? ",";
      }
      set
      {
        ViewState["DecimalSeparator"] = value;
      }
    }
    #endregion

    #region DigitsAfterDecimal
    /// <summary>
    /// If your value has less digits after decimal then is set here, zeroes will be added
    /// </summary>
    [Description("If your value has less digits after decimal then is set here, zeroes will be added")]
    public Byte? DigitsAfterDecimal
    {
      get
      {
        // Null means "not set", which is also the value on the default instance. Any value 0–255
        // differs from null and is emitted as digits_after_decimal.
        return (Byte?)ViewState["DigitsAfterDecimal"];
      }
      set
      {
        ViewState["DigitsAfterDecimal"] = value;
      }
    }
    #endregion

    #region ChartDirectory
    /// <summary>
    /// Held in a plain field, not in ViewState, so a value assigned in code is not kept across
    /// postbacks; it has to be set again on each request.
    /// </summary>
    private String _chart_directory;
    /// <summary>
    /// Directory of the chart files.
    /// </summary>
    public virtual String ChartDirectory
    {
      // When no directory is set, the path is derived from the abstract MovieName. A MovieName of
      // "ampie" gives "~/ampie/". The Flash path, the movie URL and the export page are all
      // resolved against this value.
      get { return _chart_directory ?? "~/" + MovieName + "/"; }
      set { _chart_directory = value; }
    }
    #endregion

    #region BackgroundAlpha
    /// <summary>
    /// BackgroundAlpha of the background (opacity), in percents [0-100]. 
    /// </summary>
    [DefaultValue((byte)0)]
    [Category("Appearance")]
    [Description("use 0 if you are using custom swf or jpg for background")]
    public byte BackgroundAlpha
    {
      get
      {
        // The byte? cast reads a stored byte; the fallback 0 matches the default instance, so
        // alpha is omitted unless changed.
        return (byte?)ViewState["BackgroundAlpha"] ?? (byte)0;
      }
      set
      {
        ViewState["BackgroundAlpha"] = value;
      }
    }
    #endregion

    #region BorderAlpha
    /// <summary>
    /// Border opacity in percents [0-100]. 
    /// </summary>
    [Category("Appearance")]
    [DefaultValue((byte)0)]
    [Description("Opacity of the border [0-100]")]
    public byte BorderAlpha
    {
      get
      {
        return (byte?)ViewState["BorderAlpha"] ?? (byte)0;
      }
      set
      {
        ViewState["BorderAlpha"] = value;
      }
    }
    #endregion

    #region BackgroundFile
    /// <summary>
    /// swf or jpg file of a background. Do not use progressive jpg file, it will be not visible with flash player 7. The chart will look for this file in ChartDirectory
    /// </summary>
    [Category("Appearance")]
    [Editor(typeof(UrlEditor), typeof(UITypeEditor))]
    [Description("swf or jpg file of a background. Do not use progressive jpg file, it will be not visible with flash player 7. The chart will look for this file in ChartDirectory")]
    [DefaultValue(typeof(String), "")]
    public string BackgroundFile
    {
      get
      {
        // An empty string is the default, so a file node is written only when a file name is
        // given. The name is passed through as it is.
        return (string)ViewState["BackgroundFile"] ?? String.Empty;
      }
      set
      {
        ViewState["BackgroundFile"] = value;
      }
    }
    #endregion

    #region BackgroundTransparent
    /// <summary>
    /// if set to true flash background will be set to transparent
    /// </summary>
    [Category("Appearance")]
    [Description("if set to true flash background will be set to transparent")]
    [DefaultValue(false)]
    public bool BackgroundTransparent
    {
      get
      {
        // Read only by GetFlashMarkup, which adds a wmode=transparent param when true. It does not
        // appear in the settings XML.
        return (bool)(ViewState["BackgroundTransparent"] ?? false);
      }
      set
      {
        ViewState["BackgroundTransparent"] = value;
      }
    }
    #endregion    

    #region UseAjaxIfAvailable
    /// <summary>
    /// If this is set to true control will attempt to use ASP.NET AJAX methods to registrer client scripts
    /// </summary>
    [Category("Behavior")]
    [Description("If this is set to true control will attempt to use ASP.NET AJAX methods to registrer client scripts")]
    [DefaultValue(false)]
    public bool UseAjaxIfAvailable
    {
      get
      {
        // True only takes the ScriptManager path in Render when a ScriptManager is present on the
        // page; otherwise the ClientScript manager is used either way.
        return (bool)(ViewState["UseAjaxIfAvailable"] ?? false);
      }
      set
      {
        ViewState["UseAjaxIfAvailable"] = value;
      }
    }
    #endregion    

    #region Preloader
    #region PreloaderForeColor
    /// <summary>
    /// Colour of the preloader, passed to Flash as the preloader_color flashvar and not as part of
    /// the settings XML.
    /// </summary>
    [Category("Appearance")]
    [TypeConverter(typeof(WebColorConverter))]
    [Description("Color of the preloader bar and text")]
    [DefaultValue(typeof(Color), "#999999")]
    public System.Drawing.Color PreloaderForeColor
    {
      get
      {
        // The fallback grey matches the DefaultValue attribute, so the designer sees an unchanged
        // colour as the default.
        return (System.Drawing.Color?)ViewState["PreloaderForeColor"] ?? System.Drawing.Color.FromArgb(0x99, 0x99, 0x99);
      }
      set
      {
        ViewState["PreloaderForeColor"] = value;
      }
    }
    #endregion

    #region PreloaderBackgroundColor
    /// <summary>
    /// Becomes the bgcolor param of the Flash object in GetFlashMarkup. It is not part of the
    /// settings XML.
    /// </summary>
    [Category("Appearance")]
    [TypeConverter(typeof(WebColorConverter))]
    [Description("Color of the background while chart is loading data and settings")]
    [DefaultValue(typeof(Color), "White")]
    public Color PreloaderBackgroundColor
    {
      get
      {
        return (Color?)ViewState["PreloaderBackgroundColor"] ?? System.Drawing.Color.White;
      }
      set
      {
        ViewState["PreloaderBackgroundColor"] = value;
      }
    }
    #endregion
    #endregion

    #region RedrawOnResize
    /// <summary>
    /// If your chart's width or height is set in percents, and redraw is set to true, the chart will be redrawn then screen size changes
    /// </summary>
    [DefaultValue(false)]
    [Description("If your chart's width or height is set in percents, and redraw is set to true, the chart will be redrawn then screen size changes")]
    public bool RedrawOnResize
    {
      get
      {
        // Emitted as the redraw node in lowercase only when set to true.
        return (bool)(ViewState["RedrawOnResize"] ?? false);
      }
      set
      {
        ViewState["RedrawOnResize"] = value;
      }
    }
    #endregion

    #region ContextMenu
    #region ContextMenuItems
    /// <summary>
    /// Created lazily by the getter below and never assigned elsewhere, so code always reaches it
    /// through ContextMenuItems.
    /// </summary>
    private ContextMenuItemsCollection _context_menu_items;

    [Category("Context Menu")]
    [Description("Custom context menu items")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ContextMenuItemsCollection ContextMenuItems
    {
      // Tracking starts right away when the control already tracks view state, so items added
      // after Init are still saved. LoadViewState and SaveViewState use this getter, so the
      // collection exists whenever state is saved or restored.
      get
      {
        if (_context_menu_items == null)
        {
          _context_menu_items = new ContextMenuItemsCollection();
          if (IsTrackingViewState)
            _context_menu_items.TrackViewState();
        }
        return _context_menu_items;
      }
    }
    #endregion

    #region ShowZoomContextMenu
    /// <summary>
    /// Determines whether to show flash player's zoom menu
    /// </summary>
    [Category("Context Menu")]
    [DefaultValue(false)]
    [Description("Show flash players zoom menu?")]
    public bool ShowZoomContextMenu
    {
      get
      {
        return (bool)(ViewState["ShowZoomContextMenu"] ?? false);
      }
      set
      {
        ViewState["ShowZoomContextMenu"] = value;
      }
    }
    #endregion

    #region ShowPrintContextMenu
    /// <summary>
    /// Determines whether to show flash player's print menu
    /// </summary>
    [DefaultValue(true)]
    [Category("Context Menu")]
    [Description("Show flash players print menu?")]
    public bool ShowPrintContextMenu
    {
      get
      {
        // Defaults to true, unlike the zoom item. Only a false value produces a print node.
        return (bool?)ViewState["ShowPrintContextMenu"] ?? true;
      }
      set
      {
        ViewState["ShowPrintContextMenu"] = value;
      }
    }
    #endregion
    #endregion

    #region ErrorMessages
    #region ErrorMessagesEnabled
    [Category("Error messages")]
    [DefaultValue(true)]
    [Description("Specified if error message should be enabled")]
    public bool ErrorMessagesEnabled
    {
      get
      {
        // True by default. Only false is emitted, as the enabled node inside error_messages.
        return (bool?)ViewState["ErrorMessagesEnabled"] ?? true;
      }
      set
      {
        ViewState["ErrorMessagesEnabled"] = value;
      }
    }
    #endregion

    #region ErrorMessagesBackgroundColor
    [TypeConverter(typeof(WebColorConverter))]
    [Category("Error messages")]
    [DefaultValue(typeof(Color), "#BBBB00")]
    [Description("background color of error message")]
    public System.Drawing.Color ErrorMessagesBackgroundColor
    {
      get
      {
        return (System.Drawing.Color?)ViewState["ErrorMessagesBackgroundColor"] ?? System.Drawing.Color.FromArgb(0xBB, 0xBB, 0x00);
      }
      set
      {
        ViewState["ErrorMessagesBackgroundColor"] = value;
      }
    }
    /// <summary>
    /// Backing field for the gradient colours. It is filled lazily by the getter and saved as the
    /// fourth entry of the view state array.
    /// </summary>
    private ColorCollection _errorMessagesBackgroundGradientColors;
    [Category("Error messages")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Description("Gradient error messages background colors")]
    [TypeConverter(typeof(ColorCollectionConverter))]
    [PersistenceMode(PersistenceMode.Attribute)]
    public virtual ColorCollection ErrorMessagesBackgroundGradientColors
    {
      get
      {
        // Same lazy creation and tracking pattern as ContextMenuItems. The collection must exist
        // before LoadViewState hands it its saved slice.
        if (_errorMessagesBackgroundGradientColors == null)
        {
          _errorMessagesBackgroundGradientColors = new ColorCollection();
          if (IsTrackingViewState)
            _errorMessagesBackgroundGradientColors.TrackViewState();
        }
        return _errorMessagesBackgroundGradientColors;
      }
      set
      {
        _errorMessagesBackgroundGradientColors = value;
      }
    }
    #endregion

    #region ErrorMessagesBackgroundAlpha
    /// <summary>
    /// background opacity of error message
    /// </summary>
    [Category("Error messages")]
    [DefaultValue((byte)100)]
    [Description("background opacity of error message")]
    public byte ErrorMessagesBackgroundAlpha
    {
      get
      {
        return (byte?)ViewState["ErrorMessagesBackgroundAlpha"] ?? (byte)100;
      }
      set
      {
        ViewState["ErrorMessagesBackgroundAlpha"] = value;
      }
    }
    #endregion

    #region ErrorMessagesLeft
    [Category("Error messages")]
    [Description("x position of error message. If not set, will be aligned to the center")]
    public Unit ErrorMessagesLeft
    {
      get
      {
        // Unit.Empty is the default and equals the default instance, so no x node is written until
        // a position is set.
        return (Unit?)ViewState["ErrorMessagesLeft"] ?? Unit.Empty;
      }
      set
      {
        ViewState["ErrorMessagesLeft"] = value;
      }
    }

    /// <summary>
    /// If set to true X position is measured from the right
    /// </summary>
    [Category("Error messages")]
    [DefaultValue(false)]
    [Description("If set to true X position of error message is measured from the right side")]
    public bool ErrorMessagesLeftMeasuredFromRight
    {
      get
      {
        // Used only when ErrorMessagesLeft is a pixel unit; then it prefixes the number with "!".
        return (bool?)ViewState["ErrorMessagesLeftMeasuredFromRight"] ?? false;
      }
      set
      {
        ViewState["ErrorMessagesLeftMeasuredFromRight"] = value;
      }
    }
    #endregion

    #region ErrorMessagesTop
    [Category("Error messages")]
    [Description("y position of error message. If not set, will be aligned to the center")]
    public Unit ErrorMessagesTop
    {
      get
      {
        // Handled like ErrorMessagesLeft: Unit.Empty means no y node, and only pixel values can
        // carry the "!" prefix.
        return (Unit?)ViewState["ErrorMessagesTop"] ?? Unit.Empty;
      }
      set
      {
        ViewState["ErrorMessagesTop"] = value;
      }
    }
    /// <summary>
    /// If set to true Y position is measured from the bottom
    /// </summary>
    [Category("Error messages")]
    [DefaultValue(false)]
    [Description("If set to true Y position of error message is measured from the bottom")]
    public bool ErrorMessagesTopMeasuredFromBottom
    {
      get
      {
        return (bool?)ViewState["ErrorMessagesTopMeasuredFromBottom"] ?? false;
      }
      set
      {
        ViewState["ErrorMessagesTopMeasuredFromBottom"] = value;
      }
    }
    #endregion

    #region ErrorMessagesTextColor
    [Category("Error messages")]
    [DefaultValue(typeof(Color), "White")]
    [Description("Text color of error messages")]
    [TypeConverter(typeof(WebColorConverter))]
    public System.Drawing.Color ErrorMessagesTextColor
    {
      get
      {
        return (System.Drawing.Color?)ViewState["ErrorMessagesTextColor"] ?? System.Drawing.Color.White;
      }
      set
      {
        ViewState["ErrorMessagesTextColor"] = value;
      }
    }
    #endregion

    #region ErrorMessagesTextSize
    [Category("Error messages")]
    [DefaultValue(typeof(FontUnit), "")]
    [Description("Text size of error messages")]
    public FontUnit ErrorMessagesTextSize
    {
      get
      {
        // FontUnit.Empty means no size is set, and no text_size node is emitted for error
        // messages.
        return (FontUnit?)ViewState["ErrorMessagesTextSize"] ?? FontUnit.Empty;
      }
      set
      {
        ViewState["ErrorMessagesTextSize"] = value;
      }
    }
    #endregion
    #endregion

    #region Images
    #region ExportAsImageEnabled
    [DefaultValue(false)]
    [Category("Image export")]
    [Description("If you set to true, context menu (when user right clicks on flash movie) \"Export as image\" will appear. This will allow user to export chart as an image. Collected image data will be posted to ampie/export.aspx")]
    public bool ExportAsImageEnabled
    {
      get
      {
        // Only true adds a file node pointing at export.aspx in ChartDirectory; false leaves that
        // node out.
        return (bool?)ViewState["ExportAsImageEnabled"] ?? false;
      }
      set
      {
        ViewState["ExportAsImageEnabled"] = value;
      }
    }
    #endregion

    #region ExportAsImageTarget
    [Category("Image export")]
    [DefaultValue(typeof(String), "")]
    [Description("(_blank, _top ...) target of a window in which export file must be called")]
    public string ExportAsImageTarget
    {
      get
      {
        // An empty string is the default; any other string is copied into the target node
        // unchanged.
        return (string)ViewState["ExportAsImageTarget"] ?? String.Empty;
      }
      set
      {
        ViewState["ExportAsImageTarget"] = value;
      }
    }
    #endregion

    #region CollectingDataMessage
    #region CollectingDataMessageLeft
    [Category("Image export")]
    [Description("x position of \"Collecting data\" text")]
    [DefaultValue(0)]
    public Unit CollectingDataMessageLeft
    {
      get
      {
        // The explicit int-to-Unit conversion yields a 0-pixel unit. That is the default, so x is
        // written only for other values.
        return (Unit?)ViewState["CollectingDataMessageLeft"] ?? (Unit) 0;
      }
      set
      {
        ViewState["CollectingDataMessageLeft"] = value;
      }
    }

    [Category("Image export")]
    [DefaultValue(false)]
    [Description("If set to true X position of \"Collecting data\" text is measured from the right side")]
    public bool CollectingDataMessageLeftMeasuredFromRight
    {
      get
      {
        return (bool?)ViewState["CollectingDataMessageLeftMeasuredFromRight"] ?? false;
      }
      set
      {
        ViewState["CollectingDataMessageLeftMeasuredFromRight"] = value;
      }
    }
    #endregion

    #region CollectingDataMessageTop
    [Category("Image export")]
    [Description("y position of \"Collecting data\" text. If not set, will be aligned to the bottom of flash movie ")]
    public Unit CollectingDataMessageTop
    {
      get
      {
        // Unlike the left position, the default here is Unit.Empty. Any set value, including 0px,
        // is emitted.
        return (Unit?)ViewState["CollectingDataMessageTop"] ?? Unit.Empty;
      }
      set
      {
        ViewState["CollectingDataMessageTop"] = value;
      }
    }

    [Category("Image export")]
    [DefaultValue(false)]
    [Description("If set to true Y position of \"Collecting data\" text is measured from the bottom")]
    public bool CollectingDataMessageTopMeasuredFromBottom
    {
      get
      {
        return (bool?)ViewState["CollectingDataMessageTopMeasuredFromBottom"] ?? false;
      }
      set
      {
        ViewState["CollectingDataMessageTopMeasuredFromBottom"] = value;
      }
    }
    #endregion

    #region CollectingDataMessageBackgroundColor
    [Category("Image export")]
    [TypeConverter(typeof(WebColorConverter))]
    [Description("background color of \"Collecting data\" text")]
    [DefaultValue(typeof(Color), "#BBBB00")]
    public Color CollectingDataMessageBackgroundColor
    {
      get
      {
        // Same fallback colour as the error message background. The colour node appears only when
        // this differs from it.
        return (Color?)ViewState["CollectingDataMessageBackgroundColor"] ?? Color.FromArgb(0xBB, 0xBB, 0x00);
      }
      set
      {
        ViewState["CollectingDataMessageBackgroundColor"] = value;
      }
    }
    #endregion

    #region CollectingDataMessageBackgroundAlpha
    [Category("Image export")]
    [DefaultValue((byte)0)]
    [Description("Background alpha of \"Collecting data\" message")]
    public byte CollectingDataMessageBackgroundAlpha
    {
      get
      {
        // Zero by default; any other byte is written as the alpha node of export_as_image.
        return (byte?)ViewState["CollectingDataMessageBackgroundAlpha"] ?? (byte)0;
      }
      set
      {
        ViewState["CollectingDataMessageBackgroundAlpha"] = value;
      }
    }
    #endregion

    #region CollectingDataMessageTextColor
    [Category("Image export")]
    [TypeConverter(typeof(WebColorConverter))]
    [DefaultValue(typeof(Color), "")]
    [Description("Text color of the \"Collecting data\" message")]
    public Color CollectingDataMessageTextColor
    {
      get
      {
        // Color.Empty is the default, so text_color is emitted only for a real colour.
        return (Color?)ViewState["CollectingDataMessageTextColor"] ?? Color.Empty;
      }
      set
      {
        ViewState["CollectingDataMessageTextColor"] = value;
      }
    }
    #endregion

    #region CollectingDataMessageTextSize
    [Category("Image export")]
    [DefaultValue(typeof(FontUnit), "")]
    [Description("Text size of the \"Collecting data\" message")]
    public FontUnit CollectingDataMessageTextSize
    {
      get
      {
        // FontUnit.Empty is the default; other sizes go through FontSizeConverter.ToPixels before
        // they are written.
        return (FontUnit?)ViewState["CollectingDataMessageTextSize"] ?? FontUnit.Empty;
      }
      set
      {
        ViewState["CollectingDataMessageTextSize"] = value;
      }
    }
    #endregion
    #endregion
    #endregion

    #region NoDataErrorMessage
    [Category("Strings")]
    [DefaultValue("No data for selected period")]
    [Description("if data is missing, this message will be displayed")]
    public string NoDataErrorMessage
    {
      get
      {
        // Becomes the no_data node in strings when changed. Plain InnerText is used, so
        // XmlDocument escapes any markup characters.
        return (string)ViewState["NoDataErrorMessage"] ?? "No data for selected period";
      }
      set
      {
        ViewState["NoDataErrorMessage"] = value;
      }
    }
    #endregion

    #region ExportAsImageMessageText
    [Category("Strings")]
    [DefaultValue("Export as image")]
    [Description("\"Export as image\" text for right click menu")]
    public string ExportAsImageMessageText
    {
      get
      {
        // Emitted as the export_as_image node inside strings only when it differs from the default
        // text.
        return (string)ViewState["ExportAsImageMessageText"] ?? "Export as image";
      }
      set
      {
        ViewState["ExportAsImageMessageText"] = value;
      }
    }
    #endregion

    #region UpgradeFlashPlayerMessage
    [Category("Strings")]
    [DefaultValue("<strong>You need to upgrade your Flash Player</strong>")]
    [Description("This message is displayed when user has no Flash Player or has an old Flash Player version")]
    public string UpgradeFlashPlayerMessage
    {
      get
      {
        // Holds raw HTML. It is written unencoded into the placeholder div in Render and again as
        // fallback content inside the object tag.
        return (string)ViewState["UpgradeFlashPlayerMessage"] ?? "<strong>You need to upgrade your Flash Player</strong>";
      }
      set
      {
        ViewState["UpgradeFlashPlayerMessage"] = value;
      }
    }
    #endregion

    #region LoadingDataMessageText
    /// <summary>
    /// Text that will be displayed while control is loading data
    /// </summary>
    [Category("Strings")]
    [DefaultValue("LOADING DATA")]
    [Description("Text displayed while loading chart data")]
    public string LoadingDataMessageText
    {
      get
      {
        // Passed to Flash as the loading_data flashvar, URL-encoded, on every render, whether or
        // not it was changed.
        return (string)ViewState["LoadingDataMessageText"] ?? "LOADING DATA";
      }
      set
      {
        ViewState["LoadingDataMessageText"] = value;
      }
    }
    #endregion

    #region LoadingSettingsMessageText
    /// <summary>
    /// Text that will be displayed while control is loading chart settings
    /// </summary>
    [Category("Strings")]
    [DefaultValue("LOADING SETTINGS")]
    [Description("Text displayed while loading chart settings")]
    public string LoadingSettingsMessageText
    {
      get
      {
        // Passed as the loading_settings flashvar on every render, like the loading-data text.
        return (string)ViewState["LoadingSettingsMessageText"] ?? "LOADING SETTINGS";
      }
      set
      {
        ViewState["LoadingSettingsMessageText"] = value;
      }
    }
    #endregion

    #region CollectingDataMessageText
    /// <summary>
    /// Text that will be displayed while chart is exporting image
    /// </summary>
    [Category("Strings")]
    [DefaultValue("Collecting data")]
    [Description("this text is displayed while exporting chart to an image")]
    public string CollectingDataMessageText
    {
      get
      {
        // Emitted as collecting_data inside strings only when changed.
        return (string)ViewState["CollectingDataMessageText"] ?? "Collecting data";
      }
      set
      {
        ViewState["CollectingDataMessageText"] = value;
      }
    }
    #endregion

    #region LabelsInData
    /// <summary>
    /// If this is set to true labels will be rendered with data instead of settings
    /// </summary>
    [DefaultValue(false)]
    [Description("If this is set to true labels will be rendered with data instead of settings")]
    public bool LabelsInData
    {
      get
      {
        // Decides where GetLabelsXml output goes. False puts the labels in the settings XML, true
        // puts them in the data XML. They never go into both.
        return (bool?)ViewState["LabelsInData"] ?? false;
      }
      set
      {
        ViewState["LabelsInData"] = value;
      }
    }
    #endregion

    #region Labels
    #region Labels
    private ChartLabelCollection _labels;

    /// <summary>
    /// Lazily created and tracked like the other collections. It is saved separately as the second
    /// part of the Triplet.
    /// </summary>
    [Description("Labels to add to the chart")]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ChartLabelCollection Labels
    {
      get
      {
        if (_labels == null)
        {
          _labels = new ChartLabelCollection();
          if (IsTrackingViewState)
            _labels.TrackViewState();
        }
        return _labels;
      }
    }
    #endregion

    /// <summary>
    /// Restores state saved by SaveViewState. Base state comes from First, Labels from Second, and
    /// the four collections from Third in a fixed order: context menu, legend gradient, background
    /// gradient, error gradient. Changing the order in one method without the other would load each
    /// collection's state into the wrong one.
    /// </summary>
    protected override void LoadViewState(Object savedState)
    {
      // A null savedState (nothing saved) leaves all collections as they are.
      if (savedState != null)
      {
        Triplet t = (Triplet)savedState;
        base.LoadViewState(t.First);
        Labels.LoadViewState(t.Second);
        object[] collections = (object[])t.Third;
        // Each getter creates its collection on demand, so these calls work even before any of the
        // collections has been touched.
        ContextMenuItems.LoadViewState(collections[0]);
        LegendGradientColors.LoadViewState(collections[1]);
        BackgroundGradientColors.LoadViewState(collections[2]);
        ErrorMessagesBackgroundGradientColors.LoadViewState(collections[3]);
      }
    }

    protected override Object SaveViewState()
    {
      Object defaultState = base.SaveViewState();
      // Always returns a Triplet, even when every part is null. The array has exactly four slots,
      // matching the indexes read in LoadViewState.
      return new Triplet(defaultState, Labels.SaveViewState(), new object[] { ContextMenuItems.SaveViewState(),
        LegendGradientColors.SaveViewState(), BackgroundGradientColors.SaveViewState(), ErrorMessagesBackgroundGradientColors.SaveViewState() });
    }
    #endregion

    #region Legend
    #region LegendEnabled
    [Category("Legend")]
    [DefaultValue(true)]
    [Description("Specifies if Legend should be visible")]
    public bool LegendEnabled
    {
      get
      {
        // True by default; only false is written as enabled inside legend.
        return (bool?)ViewState["LegendEnabled"] ?? true;
      }
      set
      {
        ViewState["LegendEnabled"] = value;
      }
    }
    #endregion

    #region LegendColor
    [Category("Legend")]
    [TypeConverter(typeof(WebColorConverter))]
    [Description("Legend background color")]
    [DefaultValue(typeof(Color), "White")]
    public System.Drawing.Color LegendColor
    {
      get
      {
        // Used only when LegendGradientColors is empty. A non-empty gradient takes its place in
        // the color node.
        return (System.Drawing.Color?)ViewState["LegendColor"] ?? System.Drawing.Color.White;
      }
      set
      {
        ViewState["LegendColor"] = value;
      }
    }
    /// <summary>
    /// Backing field for the legend gradient; saved as the second entry of the view state array.
    /// </summary>
    private ColorCollection _legendGradientColors;
    [Category("Legend")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Description("Gradient legend background colors")]
    [TypeConverter(typeof(ColorCollectionConverter))]
    [PersistenceMode(PersistenceMode.Attribute)]
    public virtual ColorCollection LegendGradientColors
    {
      get
      {
        // Lazy creation with tracking, so gradient colours set after Init are kept across
        // postbacks.
        if (_legendGradientColors == null)
        {
          _legendGradientColors = new ColorCollection();
          if (IsTrackingViewState)
            _legendGradientColors.TrackViewState();
        }
        return _legendGradientColors;
      }
      set
      {
        _legendGradientColors = value;
      }
    }
    #endregion

    #region LegendBackgroundAlpha
    /// <summary>
    /// Legend background opacity in percents [0-100].
    /// </summary>
    [DefaultValue((byte)0)]
    [Category("Legend")]
    [Description("Legend background opacity [0-100]")]
    public byte LegendBackgroundAlpha
    {
      get
      {
        return (byte?)ViewState["LegendBackgroundAlpha"] ?? (byte)0;
      }
      set
      {
        ViewState["LegendBackgroundAlpha"] = value;
      }
    }
    #endregion

    #region LegendBorderColor
    [Category("Legend")]
    [DefaultValue(typeof(Color), "Black")]
    [TypeConverter(typeof(WebColorConverter))]
    [Description("Legend border color")]
    public System.Drawing.Color LegendBorderColor
    {
      get
      {
        return (System.Drawing.Color?)ViewState["LegendBorderColor"] ?? System.Drawing.Color.Black;
      }
      set
      {
        ViewState["LegendBorderColor"] = value;
      }
    }
    #endregion

    #region LegendBorderAlpha
    /// <summary>
    /// Legend border opacity in percents [0-100]
    /// </summary>
    [DefaultValue((byte)20)]
    [Category("Legend")]
    [Description("Opacity of Legend border [0-100]")]
    public byte LegendBorderAlpha
    {
      get
      {
        // The value 20 is the default here, but GetLegendXml writes border_alpha whether or not it
        // was changed.
        return (byte?)ViewState["LegendBorderAlpha"] ?? (byte)20;
      }
      set
      {
        ViewState["LegendBorderAlpha"] = value;
      }
    }
    #endregion

    #region LegendTextColor
    [Category("Legend")]
    [DefaultValue(typeof(Color), "")]
    [Description("Legend text color")]
    [TypeConverter(typeof(WebColorConverter))]
    public System.Drawing.Color LegendTextColor
    {
      get
      {
        return (System.Drawing.Color?)ViewState["LegendTextColor"] ?? System.Drawing.Color.Empty;
      }
      set
      {
        ViewState["LegendTextColor"] = value;
      }
    }
    #endregion

    #region LegendTextSize
    [Category("Legend")]
    [DefaultValue(typeof(FontUnit), "")]
    [Description("Legend text size")]
    public FontUnit LegendTextSize
    {
      get
      {
        return (FontUnit?)ViewState["LegendTextSize"] ?? FontUnit.Empty;
      }
      set
      {
        ViewState["LegendTextSize"] = value;
      }
    }
    #endregion

    #region LegendKeySize
    [Category("Legend")]
    [DefaultValue(16)]
    [Description("Legend KEY (the color box near every legend entry) size")]
    public int LegendKeySize
    {
      get
      {
        // Written inside the key sub-node only when it is not 16.
        return (int?)ViewState["LegendKeySize"] ?? 16;
      }
      set
      {
        ViewState["LegendKeySize"] = value;
      }
    }
    #endregion

    #region LegendKeyBorderColor
    [Category("Legend")]
    [DefaultValue(typeof(Color), "")]
    [Description("Legend Key (the color box near every legend entry) border color")]
    [TypeConverter(typeof(WebColorConverter))]
    public System.Drawing.Color LegendKeyBorderColor
    {
      get
      {
        return (System.Drawing.Color?)ViewState["LegendKeyBorderColor"] ?? System.Drawing.Color.Empty;
      }
      set
      {
        ViewState["LegendKeyBorderColor"] = value;
      }
    }
    #endregion

    #region LegendSpacing
    [Category("Legend")]
    [DefaultValue(10)]
    [Description("vertical and horizontal gap between legend entries")]
    public int LegendSpacing
    {
      get
      {
        // Emitted as spacing only when it differs from 10.
        return (int?)ViewState["LegendSpacing"] ?? 10;
      }
      set
      {
        ViewState["LegendSpacing"] = value;
      }
    }
    #endregion

    #region LegendMaxColumns
    [Category("Legend")]
    [Description("the maximum number of columns in the legend")]
    public byte? LegendMaxColumns
    {
      get
      {
        // Null means "not set". Any byte value differs from null and is emitted as max_columns.
        return (byte?)ViewState["LegendMaxColumns"];
      }
      set
      {
        ViewState["LegendMaxColumns"] = value;
      }
    }
    #endregion

    #region LegendMargins
    [Category("Legend")]
    [DefaultValue(5)]
    [Description("legend margins (space between legend border and legend entries, recommended to use only if legend border is visible or background color is different from chart area background color)")]
    public int LegendMargins
    {
      get
      {
        // GetLegendXml writes margins unconditionally, so the default 5 also appears in the
        // output.
        return (int?)ViewState["LegendMargins"] ?? 5;
      }
      set
      {
        ViewState["LegendMargins"] = value;
      }
    }
    #endregion

    #region LegendReverseOrder
    [Category("Legend")]
    [DefaultValue(false)]
    [Description("whether to sort legend entries in a reverse order")]
    public bool LegendReverseOrder
    {
      get
      {
        return (bool?)ViewState["LegendReverseOrder"] ?? false;
      }
      set
      {
        ViewState["LegendReverseOrder"] = value;
      }
    }
    #endregion

    #region LegendAlign
    [Category("Legend")]
    [DefaultValue(0)]
    [Description("Specifies alginment of legend items")]
    public LegendItemAlignments LegendAlign
    {
      get
      {
        // Emitted in lowercase enum form, for example "left", only when it is not Left.
        return (LegendItemAlignments?)ViewState["LegendAlign"] ?? LegendItemAlignments.Left;
      }
      set
      {
        ViewState["LegendAlign"] = value;
      }
    }
    #endregion

    #region LegendLeft
    [Category("Legend")]
    [Description("Left coordinate of the Legend")]
    public Unit LegendLeft
    {
      get
      {
        // Empty means no x node for the legend. Pixel values can be marked "!" through
        // LegendLeftMeasuredFromRight.
        return (Unit?)ViewState["LegendLeft"] ?? Unit.Empty;
      }
      set
      {
        ViewState["LegendLeft"] = value;
      }
    }

    [Category("Legend")]
    [DefaultValue(false)]
    [Description("If set to true left coordinate of the Legend is measured from the right side")]
    public bool LegendLeftMeasuredFromRight
    {
      get
      {
        return (bool?)ViewState["LegendLeftMeasuredFromRight"] ?? false;
      }
      set
      {
        ViewState["LegendLeftMeasuredFromRight"] = value;
      }
    }
    #endregion

    #region LegendTop
    [Category("Legend")]
    [Description("Top coordinate of the Legend. If empty, will be below the pie")]
    public Unit LegendTop
    {
      get
      {
        // Same rule as LegendLeft, with LegendTopMeasuredFromBottom controlling the "!" prefix.
        return (Unit?)ViewState["LegendTop"] ?? Unit.Empty;
      }
      set
      {
        ViewState["LegendTop"] = value;
      }
    }

    [Category("Legend")]
    [DefaultValue(false)]
    [Description("If set to true top coordinate of the Legend is measured from the bottom")]
    public bool LegendTopMeasuredFromBottom
    {
      get
      {
        return (bool?)ViewState["LegendTopMeasuredFromBottom"] ?? false;
      }
      set
      {
        ViewState["LegendTopMeasuredFromBottom"] = value;
      }
    }
    #endregion

    #region LegendWidth
    [Category("Legend")]
    [Description("Width of the Legend. If empty, will be equal to control width-80")]
    public Unit LegendWidth
    {
      get
      {
        // Emitted as width only when set. Pixel units become a bare number; other units use
        // Unit.ToString, such as "90%".
        return (Unit?)ViewState["LegendWidth"] ?? Unit.Empty;
      }
      set
      {
        ViewState["LegendWidth"] = value;
      }
    }
    #endregion
    #endregion

    #region GetLabelsXml
    /// <summary>
    /// Builds a labels node with one label child for each entry in Labels, compared against a new
    /// ChartLabel for defaults. Unlike the other sections, x and y are always written. When the
    /// control is not licensed, an extra attribution label is added at the end. GetSettingsXml or
    /// GetDataXml attaches the result, depending on LabelsInData.
    /// </summary>
    public virtual XmlNode GetLabelsXml(XmlDocument xDoc)
    {
      ChartLabel defaultValues = new ChartLabel();
      XmlNode labels_node = xDoc.CreateElement("labels");
      foreach (ChartLabel l in Labels)
      {
        XmlNode label_node = xDoc.CreateElement("label");

        {
          XmlNode node = xDoc.CreateElement("x");
          // Pixel positions become a bare number, with "!" in front when measured from the right;
          // a Left of 30px with that flag becomes "!30". Other unit types use Unit.ToString, such
          // as "50%", and never carry the prefix.
          if (l.Left.Type == UnitType.Pixel)
            node.InnerText = (l.LeftMeasuredFromRight ? "!" : String.Empty) + l.Left.Value.ToString();
          else
            node.InnerText = l.Left.ToString();
          label_node.AppendChild(node);
        }

        {
          XmlNode node = xDoc.CreateElement("y");
          // When Top is left at its default, labels are stacked automatically. The third label
          // (index 2) gets y = 2*20+10 = 50. IndexOf returns the first match, so the same instance
          // added twice gets the same y both times.
          if (l.Top != defaultValues.Top)
          {
            if (l.Top.Type == UnitType.Pixel)
              node.InnerText = (l.TopMeasuredFromBottom ? "!" : String.Empty) + l.Top.Value.ToString();
            else
              node.InnerText = l.Top.ToString();
          }
          else
            node.InnerText = (Labels.IndexOf(l) * 20 + 10).ToString();
          label_node.AppendChild(node);
        }

        if (l.Rotate != defaultValues.Rotate)
        {
          XmlNode node = xDoc.CreateElement("rotate");
          // The enum name is lowercased (for example "True" becomes "true") to get the lowercase
          // text the settings use everywhere else.
          node.InnerText = l.Rotate.ToString().ToLower();
          label_node.AppendChild(node);
        }

        if (l.Width != defaultValues.Width)
        {
          XmlNode node = xDoc.CreateElement("width");
          if (l.Width.Type == UnitType.Pixel)
            node.InnerText = l.Width.Value.ToString();
          else
            node.InnerText = l.Width.ToString();
          label_node.AppendChild(node);
        }

        if (l.Align != defaultValues.Align)
        {
          XmlNode node = xDoc.CreateElement("align");
          node.InnerText = l.Align.ToString().ToLower();
          label_node.AppendChild(node);
        }

        if (l.TextColor != defaultValues.TextColor)
        {
          XmlNode node = xDoc.CreateElement("text_color");
          // Rebuilding the colour from its ARGB value drops its known-colour name.
          // ColorTranslator.ToHtml then gives a "#RRGGBB" string instead of a name like "White",
          // and the alpha byte is not included.
          node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(l.TextColor.ToArgb()));
          label_node.AppendChild(node);
        }

        if (l.TextSize != defaultValues.TextSize)
        {
          XmlNode node = xDoc.CreateElement("text_size");
          node.InnerText = l.TextSize.ToString();
          label_node.AppendChild(node);
        }

        if (l.Text != defaultValues.Text)
        {
          XmlNode node = xDoc.CreateElement("text");
          // The text goes into a CDATA section, so HTML markup in a label reaches the chart
          // unescaped.
          node.AppendChild(xDoc.CreateCDataSection(l.Text));
          label_node.AppendChild(node);
        }

        labels_node.AppendChild(label_node);
      }

      // IsLicensed is evaluated on every call and reads configuration and the file system each
      // time.
      if (!IsLicensed)
      {
        // The extra label sits at 0,0, left-aligned, at size 10, and comes after all user labels.
        XmlNode label_node = xDoc.CreateElement("label");
        {
          XmlNode node = xDoc.CreateElement("x");
          node.InnerText = "0";
          label_node.AppendChild(node);
        }
        {
          XmlNode node = xDoc.CreateElement("y");
          node.InnerText = "0";
          label_node.AppendChild(node);
        }
        {
          XmlNode node = xDoc.CreateElement("align");
          node.InnerText = LabelAlignments.Left.ToString().ToLower();
          label_node.AppendChild(node);
        }
        {
          XmlNode node = xDoc.CreateElement("text_size");
          node.InnerText = "10";
          label_node.AppendChild(node);
        }
        {
          XmlNode node = xDoc.CreateElement("text");
          node.AppendChild(xDoc.CreateCDataSection(@"<a href=""http://vendor.example"" target=""_blank"">alvaTro .NET control</a>"));
          label_node.AppendChild(node);
        }
        labels_node.AppendChild(label_node);
      }

      return labels_node;
    }
    #endregion

    #region GetExportAsImageXml
    /// <summary>
    /// Builds the export_as_image node. The file node depends only on ExportAsImageEnabled; the
    /// other nodes are emitted when a value differs from defaultValues. The collecting-data
    /// position follows the same pixel and "!" rule as the labels.
    /// </summary>
    public virtual XmlNode GetExportAsImageXml(XmlDocument xDoc, ChartBase defaultValues)
    {
      XmlNode export_as_image_node = xDoc.CreateElement("export_as_image");
      
      if (ExportAsImageEnabled)
      {
        XmlNode node = xDoc.CreateElement("file");
        // The export page is looked for in ChartDirectory. With ChartDirectory "~/ampie/" in an
        // application at "/site", the node holds "/site/ampie/export.aspx".
        node.InnerText = this.ResolveUrl(System.Web.VirtualPathUtility.Combine( ChartDirectory,"export.aspx"));
        export_as_image_node.AppendChild(node);
      }

      if (ExportAsImageTarget != defaultValues.ExportAsImageTarget)
      {
        XmlNode node = xDoc.CreateElement("target");
        node.InnerText = ExportAsImageTarget;
        export_as_image_node.AppendChild(node);
      }

      {
        if (CollectingDataMessageLeft != defaultValues.CollectingDataMessageLeft)
        {
          XmlNode node = xDoc.CreateElement("x");
          if (CollectingDataMessageLeft.Type == UnitType.Pixel)
            node.InnerText = (CollectingDataMessageLeftMeasuredFromRight ? "!" : String.Empty) + CollectingDataMessageLeft.Value.ToString();
          else
            node.InnerText = CollectingDataMessageLeft.ToString();
          export_as_image_node.AppendChild(node);
        }

        if (CollectingDataMessageTop != defaultValues.CollectingDataMessageTop)
        {
          XmlNode node = xDoc.CreateElement("y");
          if (CollectingDataMessageTop.Type == UnitType.Pixel)
            node.InnerText = (CollectingDataMessageTopMeasuredFromBottom ? "!" : String.Empty) + CollectingDataMessageTop.Value.ToString();
          else
            node.InnerText = CollectingDataMessageTop.ToString();
          export_as_image_node.AppendChild(node);
        }

        if (CollectingDataMessageBackgroundColor != defaultValues.CollectingDataMessageBackgroundColor)
        {
          XmlNode node = xDoc.CreateElement("color");
          node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(CollectingDataMessageBackgroundColor.ToArgb()));
          export_as_image_node.AppendChild(node);
        }

        if (CollectingDataMessageBackgroundAlpha != defaultValues.CollectingDataMessageBackgroundAlpha)
        {
          XmlNode node = xDoc.CreateElement("alpha");
          node.InnerText = CollectingDataMessageBackgroundAlpha.ToString();
          export_as_image_node.AppendChild(node);
        }

        if (CollectingDataMessageTextColor != defaultValues.CollectingDataMessageTextColor)
        {
          XmlNode node = xDoc.CreateElement("text_color");
          node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(CollectingDataMessageTextColor.ToArgb()));
          export_as_image_node.AppendChild(node);
        }

        if (CollectingDataMessageTextSize != defaultValues.CollectingDataMessageTextSize)
        {
          XmlNode node = xDoc.CreateElement("text_size");
          // The text size is passed through FontSizeConverter.ToPixels before being written;
          // FontUnit.Empty, the default, never reaches this line.
          node.InnerText = FontSizeConverter.ToPixels(CollectingDataMessageTextSize).ToString();
          export_as_image_node.AppendChild(node);
        }
      }
      return export_as_image_node;
    }
    #endregion

    #region GetStringsXml
    /// <summary>
    /// Collects the three customisable UI strings. The strings node stays empty, and GetSettingsXml
    /// drops it, when all three keep their default text.
    /// </summary>
    public virtual XmlNode GetStringsXml(XmlDocument xDoc, ChartBase defaultValues)
    {
      XmlNode strings_node = xDoc.CreateElement("strings");

      if (NoDataErrorMessage != defaultValues.NoDataErrorMessage)
      {
        XmlNode node = xDoc.CreateElement("no_data");
        node.InnerText = NoDataErrorMessage;
        strings_node.AppendChild(node);
      }

      if (ExportAsImageMessageText != defaultValues.ExportAsImageMessageText)
      {
        XmlNode node = xDoc.CreateElement("export_as_image");
        node.InnerText = ExportAsImageMessageText;
        strings_node.AppendChild(node);
      }

      if (CollectingDataMessageText != defaultValues.CollectingDataMessageText)
      {
        XmlNode node = xDoc.CreateElement("collecting_data");
        node.InnerText = CollectingDataMessageText;
        strings_node.AppendChild(node);
      }

      return strings_node;
    }
    #endregion

    #region GetGlobalSettingsXml
    /// <summary>
    /// Creates the settings element that GetSettingsXml makes the document root, and fills it with
    /// global options that differ from defaultValues. Font, ForeColor, BackColor and the border
    /// come from WebControl; the rest are the ViewState properties above.
    /// </summary>
    public virtual XmlNode GetGlobalSettingsXml(XmlDocument xDoc, ChartBase defaultValues)
    {
      XmlNode global_settings_node = xDoc.CreateElement("settings");

      if (DataType != defaultValues.DataType)
      {
        XmlNode node = xDoc.CreateElement("data_type");
        // The enum name is lowercased, so the XML value becomes "xml".
        node.InnerText = DataType.ToString().ToLower();
        global_settings_node.AppendChild(node);
      }

      if (CSVSeparator != defaultValues.CSVSeparator)
      {
        XmlNode node = xDoc.CreateElement("csv_separator");
        node.InnerText = CSVSeparator;
        global_settings_node.AppendChild(node);
      }

      if (CSVSkipRows != defaultValues.CSVSkipRows)
      {
        XmlNode node = xDoc.CreateElement("skip_rows");
        node.InnerText = CSVSkipRows.ToString();
        global_settings_node.AppendChild(node);
      }

      // The nested Name and Size comparisons decide which nodes are written, so a font change
      // shows up as font and/or text_size nodes, never as a single node.
      if (Font != defaultValues.Font)
      {
        if (Font.Name != defaultValues.Font.Name)
        {
          XmlNode node = xDoc.CreateElement("font");
          node.InnerText = Font.Name;
          global_settings_node.AppendChild(node);
        }
        if (Font.Size != defaultValues.Font.Size)
        {
          XmlNode node = xDoc.CreateElement("text_size");
          node.InnerText = FontSizeConverter.ToPixels(Font.Size).ToString();
          global_settings_node.AppendChild(node);
        }
      }

      if (ForeColor != defaultValues.ForeColor)
      {
        XmlNode node = xDoc.CreateElement("text_color");
        node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(ForeColor.ToArgb()));
        global_settings_node.AppendChild(node);
      }

      if (DecimalSeparator != defaultValues.DecimalSeparator)
      {
        XmlNode node = xDoc.CreateElement("decimals_separator");
        node.InnerText = DecimalSeparator;
        global_settings_node.AppendChild(node);
      }

      if (ThousandsSeparator != defaultValues.ThousandsSeparator)
      {
        XmlNode node = xDoc.CreateElement("thousands_separator");
        node.InnerText = ThousandsSeparator;
        global_settings_node.AppendChild(node);
      }

      // This is a lifted nullable comparison. A value of 0 differs from the default null and is
      // written as "0"; null never gets here when the default is null.
      if (DigitsAfterDecimal != defaultValues.DigitsAfterDecimal)
      {
        XmlNode node = xDoc.CreateElement("digits_after_decimal");
        node.InnerText = DigitsAfterDecimal.ToString();
        global_settings_node.AppendChild(node);
      }

      if (ReloadDataInterval != defaultValues.ReloadDataInterval)
      {
        XmlNode node = xDoc.CreateElement("reload_data_interval");
        node.InnerText = ReloadDataInterval.ToString();
        global_settings_node.AppendChild(node);
      }

      if (ShowPreloaderOnReload != defaultValues.ShowPreloaderOnReload)
      {
        XmlNode node = xDoc.CreateElement("preloader_on_reload");
        node.InnerText = ShowPreloaderOnReload.ToString().ToLower();
        global_settings_node.AppendChild(node);
      }

      if (RedrawOnResize != defaultValues.RedrawOnResize)
      {
        XmlNode node = xDoc.CreateElement("redraw");
        node.InnerText = RedrawOnResize.ToString().ToLower();
        global_settings_node.AppendChild(node);
      }

      if (AddTimeStamp != defaultValues.AddTimeStamp)
      {
        XmlNode node = xDoc.CreateElement("add_time_stamp");
        node.InnerText = AddTimeStamp.ToString().ToLower();
        global_settings_node.AppendChild(node);
      }

      if (Precision != defaultValues.Precision)
      {
        XmlNode node = xDoc.CreateElement("precision");
        node.InnerText = Precision.ToString();
        global_settings_node.AppendChild(node);
      }

      return global_settings_node;
    }
    #endregion

    #region GetContextMenuXml
    /// <summary>
    /// Builds context_menu. A default_items child appears only when the zoom or print flag differs
    /// from its default, and it holds only the changed flags. Each custom item is then appended as
    /// a menu element whose function_name and title attributes come from the item.
    /// </summary>
    public virtual XmlNode GetContextMenuXml(XmlDocument xDoc, ChartBase defaultValues)
    {
      XmlNode context_menu_node = xDoc.CreateElement("context_menu");

      if (ShowZoomContextMenu != defaultValues.ShowZoomContextMenu || ShowPrintContextMenu != defaultValues.ShowPrintContextMenu)
      {
        XmlNode default_items_node = xDoc.CreateElement("default_items");
        if (ShowZoomContextMenu != defaultValues.ShowZoomContextMenu)
        {
          XmlNode node = xDoc.CreateElement("zoom");
          node.InnerText = ShowZoomContextMenu.ToString().ToLower();
          default_items_node.AppendChild(node);
        }

        if (ShowPrintContextMenu != defaultValues.ShowPrintContextMenu)
        {
          XmlNode node = xDoc.CreateElement("print");
          node.InnerText = ShowPrintContextMenu.ToString().ToLower();
          default_items_node.AppendChild(node);
        }
        context_menu_node.AppendChild(default_items_node);
      }

      foreach (ContextMenuItem cmi in ContextMenuItems)
      {
        XmlNode node = xDoc.CreateElement("menu");
        // The values are set through XmlAttribute, so XmlDocument escapes quotes and ampersands in
        // function names and titles when writing the XML.
        XmlAttribute attrName = xDoc.CreateAttribute("function_name");
        attrName.Value = cmi.JavaScriptFunctionName;
        node.Attributes.Append(attrName);
        XmlAttribute attrTitle = xDoc.CreateAttribute("title");
        attrTitle.Value = cmi.Title;
        node.Attributes.Append(attrTitle);
        context_menu_node.AppendChild(node);
      }

      return context_menu_node;
    }
    #endregion

    #region GetLegendXml
    /// <summary>
    /// Builds the legend node. Most children are conditional, but border_alpha and margins are
    /// always written, so this node always has children and GetSettingsXml always keeps it.
    /// </summary>
    public virtual XmlNode GetLegendXml(XmlDocument xDoc, ChartBase defaultValues)
    {
      XmlNode legend_node = xDoc.CreateElement("legend");
      if (LegendEnabled != defaultValues.LegendEnabled)
      {
        XmlNode node = xDoc.CreateElement("enabled");
        node.InnerText = LegendEnabled.ToString().ToLower();
        legend_node.AppendChild(node);
      }

      if (LegendLeft != defaultValues.LegendLeft)
      {
        XmlNode node = xDoc.CreateElement("x");
        if (LegendLeft.Type == UnitType.Pixel)
          node.InnerText = (LegendLeftMeasuredFromRight ? "!" : String.Empty) + LegendLeft.Value.ToString();
        else
          node.InnerText = LegendLeft.ToString();
        legend_node.AppendChild(node);
      }

      if (LegendTop != defaultValues.LegendTop)
      {
        XmlNode node = xDoc.CreateElement("y");
        if (LegendTop.Type == UnitType.Pixel)
          node.InnerText = (LegendTopMeasuredFromBottom ? "!" : String.Empty) + LegendTop.Value.ToString();
        else
          node.InnerText = LegendTop.ToString();
        legend_node.AppendChild(node);
      }

      if (LegendWidth != defaultValues.LegendWidth)
      {
        XmlNode node = xDoc.CreateElement("width");
        if (LegendWidth.Type == UnitType.Pixel)
          node.InnerText = LegendWidth.Value.ToString();
        else
          node.InnerText = LegendWidth.ToString();
        legend_node.AppendChild(node);
      }

      // A non-empty gradient list forces a color node even when LegendColor is at its default. The
      // collection's ToString text is then used instead of the single colour.
      if (LegendColor != defaultValues.LegendColor || LegendGradientColors.Count > 0)
      {
        XmlNode node = xDoc.CreateElement("color");
        if (LegendGradientColors.Count > 0)
          node.InnerText = LegendGradientColors.ToString();
        else
          node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(LegendColor.ToArgb()));
        legend_node.AppendChild(node);
      }

      if (LegendMaxColumns != defaultValues.LegendMaxColumns)
      {
        XmlNode node = xDoc.CreateElement("max_columns");
        node.InnerText = LegendMaxColumns.ToString();
        legend_node.AppendChild(node);
      }

      if (LegendBackgroundAlpha != defaultValues.LegendBackgroundAlpha)
      {
        XmlNode node = xDoc.CreateElement("alpha");
        node.InnerText = LegendBackgroundAlpha.ToString();
        legend_node.AppendChild(node);
      }

      if (LegendBorderColor != defaultValues.LegendBorderColor)
      {
        XmlNode node = xDoc.CreateElement("border_color");
        node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(LegendBorderColor.ToArgb()));
        legend_node.AppendChild(node);
      }

      {
        // This block has no condition, so border_alpha is written even when it equals the default
        // 20.
        XmlNode node = xDoc.CreateElement("border_alpha");
        node.InnerText = LegendBorderAlpha.ToString();
        legend_node.AppendChild(node);
      }

      if (LegendTextColor != defaultValues.LegendTextColor)
      {
        XmlNode node = xDoc.CreateElement("text_color");
        node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(LegendTextColor.ToArgb()));
        legend_node.AppendChild(node);
      }

      if (LegendTextSize != defaultValues.LegendTextSize)
      {
        XmlNode node = xDoc.CreateElement("text_size");
        node.InnerText = FontSizeConverter.ToPixels(LegendTextSize).ToString();
        legend_node.AppendChild(node);
      }

      if (LegendSpacing != defaultValues.LegendSpacing)
      {
        XmlNode node = xDoc.CreateElement("spacing");
        node.InnerText = LegendSpacing.ToString();
        legend_node.AppendChild(node);
      }

      {
        // Also unconditional, so margins appears with the default 5 when it was never set.
        XmlNode node = xDoc.CreateElement("margins");
        node.InnerText = LegendMargins.ToString();
        legend_node.AppendChild(node);
      }

      if (LegendReverseOrder != defaultValues.LegendReverseOrder)
      {
        XmlNode node = xDoc.CreateElement("reverse_order");
        node.InnerText = LegendReverseOrder.ToString().ToLower();
        legend_node.AppendChild(node);
      }

      if (LegendAlign != defaultValues.LegendAlign)
      {
        XmlNode node = xDoc.CreateElement("align");
        node.InnerText = LegendAlign.ToString().ToLower();
        legend_node.AppendChild(node);
      }

      // The key sub-node is created only when size or border colour differs, and it carries only
      // the differing values.
      if (LegendKeySize != defaultValues.LegendKeySize || LegendKeyBorderColor != defaultValues.LegendKeyBorderColor)
      {
        XmlNode key_node = xDoc.CreateElement("key");
        if (LegendKeySize != defaultValues.LegendKeySize)
        {
          XmlNode node = xDoc.CreateElement("size");
          node.InnerText = LegendKeySize.ToString();
          key_node.AppendChild(node);
        }

        if (LegendKeyBorderColor != defaultValues.LegendKeyBorderColor)
        {
          XmlNode node = xDoc.CreateElement("border_color");
          node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(LegendKeyBorderColor.ToArgb()));
          key_node.AppendChild(node);
        }
        legend_node.AppendChild(key_node);
      }

      return legend_node;
    }
    #endregion

    #region GetErrorMessagesXml
    /// <summary>
    /// Builds error_messages, using the same rules as the legend for position, gradient precedence,
    /// colour conversion and text size. Every child here is conditional, so an untouched control
    /// produces an empty node that GetSettingsXml drops.
    /// </summary>
    public virtual XmlNode GetErrorMessagesXml(XmlDocument xDoc, ChartBase defaultValues)
    {
      XmlNode error_messages_node = xDoc.CreateElement("error_messages");

      if (ErrorMessagesEnabled != defaultValues.ErrorMessagesEnabled)
      {
        XmlNode node = xDoc.CreateElement("enabled");
        node.InnerText = ErrorMessagesEnabled.ToString().ToLower();
        error_messages_node.AppendChild(node);
      }

      if (ErrorMessagesLeft != defaultValues.ErrorMessagesLeft)
      {
        XmlNode node = xDoc.CreateElement("x");
        if (ErrorMessagesLeft.Type == UnitType.Pixel)
          node.InnerText = (ErrorMessagesLeftMeasuredFromRight ? "!" : String.Empty) + ErrorMessagesLeft.Value.ToString();
        else
          node.InnerText = ErrorMessagesLeft.ToString();
        error_messages_node.AppendChild(node);
      }

      if (ErrorMessagesTop != defaultValues.ErrorMessagesTop)
      {
        XmlNode node = xDoc.CreateElement("y");
        if (ErrorMessagesTop.Type == UnitType.Pixel)
          node.InnerText = (ErrorMessagesTopMeasuredFromBottom ? "!" : String.Empty) + ErrorMessagesTop.Value.ToString();
        else
          node.InnerText = ErrorMessagesTop.ToString();
        error_messages_node.AppendChild(node);
      }

      // When the gradient list has entries it replaces the single background colour, as in the
      // legend and background sections.
      if (ErrorMessagesBackgroundColor != defaultValues.ErrorMessagesBackgroundColor || ErrorMessagesBackgroundGradientColors.Count > 0)
      {
        XmlNode node = xDoc.CreateElement("color");
        if (ErrorMessagesBackgroundGradientColors.Count > 0)
          node.InnerText = ErrorMessagesBackgroundGradientColors.ToString();
        else
          node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(ErrorMessagesBackgroundColor.ToArgb()));
        error_messages_node.AppendChild(node);
      }

      if (ErrorMessagesBackgroundAlpha != defaultValues.ErrorMessagesBackgroundAlpha)
      {
        XmlNode node = xDoc.CreateElement("alpha");
        node.InnerText = ErrorMessagesBackgroundAlpha.ToString();
        error_messages_node.AppendChild(node);
      }

      if (ErrorMessagesTextColor != defaultValues.ErrorMessagesTextColor)
      {
        XmlNode node = xDoc.CreateElement("text_color");
        node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(ErrorMessagesTextColor.ToArgb()));
        error_messages_node.AppendChild(node);
      }

      if (ErrorMessagesTextSize != defaultValues.ErrorMessagesTextSize)
      {
        XmlNode node = xDoc.CreateElement("text_size");
        node.InnerText = FontSizeConverter.ToPixels(ErrorMessagesTextSize).ToString();
        error_messages_node.AppendChild(node);
      }

      return error_messages_node;
    }
    #endregion

    #region GetBackgroundXml
    /// <summary>
    /// Builds background from WebControl's BackColor and BorderColor plus the alpha and file
    /// properties. BackgroundGradientColors takes precedence over BackColor in the color node.
    /// </summary>
    public virtual XmlNode GetBackgroundXml(XmlDocument xDoc, ChartBase defaultValues)
    {
      XmlNode background_node = xDoc.CreateElement("background");

      if (BackColor != defaultValues.BackColor || BackgroundGradientColors.Count > 0)
      {
        XmlNode node = xDoc.CreateElement("color");
        if (BackgroundGradientColors.Count > 0)
          node.InnerText = BackgroundGradientColors.ToString();
        else
          node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(BackColor.ToArgb()));
        background_node.AppendChild(node);
      }

      if (BackgroundAlpha != defaultValues.BackgroundAlpha)
      {
        XmlNode node = xDoc.CreateElement("alpha");
        node.InnerText = BackgroundAlpha.ToString();
        background_node.AppendChild(node);
      }

      if (BorderColor != defaultValues.BorderColor)
      {
        XmlNode node = xDoc.CreateElement("border_color");
        node.InnerText = ColorTranslator.ToHtml(Color.FromArgb(BorderColor.ToArgb()));
        background_node.AppendChild(node);
      }

      if (BorderAlpha != defaultValues.BorderAlpha)
      {
        XmlNode node = xDoc.CreateElement("border_alpha");
        node.InnerText = BorderAlpha.ToString();
        background_node.AppendChild(node);
      }

      // The file name is written as it is, with no path resolution; the chart is left to look it
      // up.
      if (BackgroundFile != defaultValues.BackgroundFile)
      {
        XmlNode node = xDoc.CreateElement("file");
        node.InnerText = BackgroundFile;
        background_node.AppendChild(node);
      }

      return background_node;
    }
    #endregion

    #region Chart output
    /// <summary>
    /// Name of the chart's movie (without .swf), which is also the name of its default ChartDirectory
    /// </summary>
    protected abstract string MovieName { get; }

    /// <summary>
    /// Appends the chart's own nodes to the settings node
    /// </summary>
    protected virtual void AppendSettingsXml(XmlDocument xDoc, XmlNode settingsNode)
    {
    }

    /// <summary>
    /// Returns the root node of the chart's data
    /// </summary>
    protected abstract XmlNode GetChartDataXml(XmlDocument xDoc);

    /// <summary>
    /// Keeps sections that have no customised values out of the output, so the chart uses its own
    /// defaults for them.
    /// </summary>
    private static void AppendIfHasChildNodes(XmlNode parentNode, XmlNode node)
    {
      if (node.HasChildNodes)
        parentNode.AppendChild(node);
    }

    /// <summary>
    /// Settings XML of the chart
    /// </summary>
    public virtual string GetSettingsXml()
    {
      // Builds the settings XML and returns it as a string. The global settings element becomes
      // the document root, and the other sections are attached under it in a fixed order. Labels
      // are skipped here when LabelsInData is true, and the derived class's own nodes are appended
      // last.
      XmlDocument xDoc = new XmlDocument();
      // Activator.CreateInstance needs a public parameterless constructor on every derived chart
      // type. The new instance has empty view state, so its getters return the coded defaults that
      // every section compares against.
      ChartBase defaultValues = (ChartBase)Activator.CreateInstance(GetType());
      XmlNode settings_node = xDoc.AppendChild(GetGlobalSettingsXml(xDoc, defaultValues));
      AppendIfHasChildNodes(settings_node, GetBackgroundXml(xDoc, defaultValues));
      AppendIfHasChildNodes(settings_node, GetLegendXml(xDoc, defaultValues));
      if (!LabelsInData)
        AppendIfHasChildNodes(settings_node, GetLabelsXml(xDoc));
      AppendIfHasChildNodes(settings_node, GetContextMenuXml(xDoc, defaultValues));
      AppendIfHasChildNodes(settings_node, GetErrorMessagesXml(xDoc, defaultValues));
      AppendIfHasChildNodes(settings_node, GetStringsXml(xDoc, defaultValues));
      AppendIfHasChildNodes(settings_node, GetExportAsImageXml(xDoc, defaultValues));
      // This runs after all base sections, so nodes added by a derived class come after the base
      // sections in the document.
      AppendSettingsXml(xDoc, settings_node);
      return xDoc.OuterXml;
    }

    /// <summary>
    /// Data XML of the chart
    /// </summary>
    public virtual string GetDataXml()
    {
      // Builds the data XML, with the derived class's node as the document root. Labels are
      // appended under it only when LabelsInData is true and Labels produced children, which the
      // unlicensed label always ensures.
      XmlDocument xDoc = new XmlDocument();
      XmlNode data_node = xDoc.AppendChild(GetChartDataXml(xDoc));
      if (LabelsInData)
        AppendIfHasChildNodes(data_node, GetLabelsXml(xDoc));
      return xDoc.OuterXml;
    }

    /// <summary>
    /// Pixel sizes become bare numbers suitable for HTML width/height attributes, so 400px becomes
    /// "400"; percentages keep their unit, for example "100%".
    /// </summary>
    private static string ToHtmlSize(Unit size)
    {
      return size.Type == UnitType.Pixel ? size.Value.ToString() : size.ToString();
    }

    /// <summary>
    /// Flash markup that loads the chart's movie with its settings and data
    /// </summary>
    public virtual string GetFlashMarkup()
    {
      // Builds the flashvars query string. Each value is URL-encoded so that "&" and "=" inside
      // the XML cannot split the name=value pairs. Settings and data are each either inlined as
      // XML or referenced by a resolved file URL.
      StringBuilder flashvars = new StringBuilder("path=" + HttpUtility.UrlEncode(ResolveUrl(ChartDirectory)));
      if (String.IsNullOrEmpty(ExternalSettingsFileUrl))
        flashvars.Append("&chart_settings=" + HttpUtility.UrlEncode(GetSettingsXml()));
      else
      {
        flashvars.Append("&settings_file=" + HttpUtility.UrlEncode(ResolveUrl(ExternalSettingsFileUrl)));
        if (AppendSettingsToExternal)
          flashvars.Append("&additional_chart_settings=" + HttpUtility.UrlEncode(GetSettingsXml()));
      }
      if (String.IsNullOrEmpty(ExternalDataFileUrl))
        flashvars.Append("&chart_data=" + HttpUtility.UrlEncode(GetDataXml()));
      else
        flashvars.Append("&data_file=" + HttpUtility.UrlEncode(ResolveUrl(ExternalDataFileUrl)));
      // The colour goes through the same ARGB round trip, so it is always sent as "#RRGGBB", which
      // becomes "%23RRGGBB" after URL encoding.
      flashvars.Append("&preloader_color=" + HttpUtility.UrlEncode(ColorTranslator.ToHtml(Color.FromArgb(PreloaderForeColor.ToArgb()))));
      flashvars.Append("&loading_data=" + HttpUtility.UrlEncode(LoadingDataMessageText));
      flashvars.Append("&loading_settings=" + HttpUtility.UrlEncode(LoadingSettingsMessageText));

      // The movie is MovieName plus ".swf" inside ChartDirectory. With the default directory for
      // "ampie", that is "~/ampie/ampie.swf", resolved to an application-relative URL.
      string movie = ResolveUrl(VirtualPathUtility.Combine(ChartDirectory, MovieName + ".swf"));
      StringBuilder markup = new StringBuilder();
      markup.AppendFormat("<object type=\"application/x-shockwave-flash\" data=\"{0}\"", movie);
      if (!Width.IsEmpty)
        markup.AppendFormat(" width=\"{0}\"", ToHtmlSize(Width));
      if (!Height.IsEmpty)
        markup.AppendFormat(" height=\"{0}\"", ToHtmlSize(Height));
      markup.AppendFormat("><param name=\"movie\" value=\"{0}\" />", movie);
      // The flashvars string is URL-encoded per value and then HTML-attribute-encoded as a whole,
      // because it sits inside a double-quoted attribute.
      markup.AppendFormat("<param name=\"flashvars\" value=\"{0}\" />", HttpUtility.HtmlAttributeEncode(flashvars.ToString()));
      markup.AppendFormat("<param name=\"bgcolor\" value=\"{0}\" />", ColorTranslator.ToHtml(Color.FromArgb(PreloaderBackgroundColor.ToArgb())));
      if (BackgroundTransparent)
        markup.Append("<param name=\"wmode\" value=\"transparent\" />");
      // The upgrade message is the object's fallback content, shown by browsers that cannot run
      // the movie.
      markup.Append(UpgradeFlashPlayerMessage + "</object>");
      return markup.ToString();
    }

    /// <summary>
    /// Renders the chart's div and registers the script that puts the Flash markup into it
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
      // Only the div and its fallback message go into the page output. The Flash markup arrives
      // through the startup script, which replaces the div's innerHTML once the page runs it.
      // ClientID gives the div a unique id and also serves as the script key, so each chart
      // instance registers one script.
      writer.Write("<div id=\"{0}\">{1}</div>", ClientID, UpgradeFlashPlayerMessage);
      // JavaScriptStringEncode escapes quotes, backslashes and line breaks, so the markup fits
      // inside the single-quoted JavaScript string literal.
      string script = String.Format("document.getElementById('{0}').innerHTML = '{1}';", ClientID, HttpUtility.JavaScriptStringEncode(GetFlashMarkup()));
      // The ScriptManager overload is used only when asked for and when a ScriptManager exists,
      // because scripts registered that way are also sent on partial-page updates.
      if (UseAjaxIfAvailable && ScriptManager.GetCurrent(Page) != null)
        ScriptManager.RegisterStartupScript(this, GetType(), ClientID, script, true);
      else
        Page.ClientScript.RegisterStartupScript(GetType(), ClientID, script, true);
    }
    #endregion

    #region IsLicensed
    /// <summary>
    /// Checks license sources in this order: the "alvatro_net_key" app setting, then a key file in
    /// ~/Bin, ~/App_Data and the application root. The first source found decides the result, so a
    /// non-empty but failing app setting returns false without looking at any file. It uses
    /// HttpContext.Current, so it needs an active request.
    /// </summary>
    private bool IsLicensed
    {
      get
      {
        {
          String license=System.Configuration.ConfigurationManager.AppSettings["alvatro_net_key"];
          if (!String.IsNullOrEmpty(license))
            return CheckKey(license);
        }

        // File.Exists is checked before CheckKeyFile, so a missing file moves on to the next
        // location instead of returning false.
        if (File.Exists(Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/Bin"), "alvatro_net_key.txt")))
          return CheckKeyFile(Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/Bin"), "alvatro_net_key.txt"));

        if (File.Exists(Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/App_Data"), "alvatro_net_key.txt")))
          return CheckKeyFile(Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/App_Data"), "alvatro_net_key.txt"));

        if (File.Exists(Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/"), "alvatro_net_key.txt")))
          return CheckKeyFile(Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/"), "alvatro_net_key.txt"));

        // Reached only when no app setting and no key file exist. GetLabelsXml then adds the
        // attribution label.
        return false;
      }
    }
    #endregion

    #region BackgroundGradientColors
    /// <summary>
    /// Backing field for the background gradient. It is saved as the third entry of the view state
    /// array and used by GetBackgroundXml.
    /// </summary>
    private ColorCollection _backgroundGradientColors;
    [Category("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Description("Gradient background colors")]
    [TypeConverter(typeof(ColorCollectionConverter))]
    [PersistenceMode(PersistenceMode.Attribute)]
    public virtual ColorCollection BackgroundGradientColors
    {
      get
      {
        // Lazy creation with tracking, like the other collections, so LoadViewState always has an
        // instance to restore into.
        if (_backgroundGradientColors == null)
        {
          _backgroundGradientColors = new ColorCollection();
          if (IsTrackingViewState)
            _backgroundGradientColors.TrackViewState();
        }
        return _backgroundGradientColors;
      }
      set
      {
        _backgroundGradientColors = value;
      }
    }
    #endregion
  }
}
