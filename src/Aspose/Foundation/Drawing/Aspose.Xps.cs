/// <summary>
/// Declares fixed constants and small contracts used by font, color-profile, text-layout,
/// compression, PDF export and XPS drawing code, with no executable logic of its own. The enums
/// give stable integer values to cmap formats, profile tags and intents, paragraph and run
/// properties, export options and drawing attributes, and several of them define aliases that share
/// one value. The interfaces link into small object graphs: a resolver yields a score calculator
/// that scores through a measurer, a context provider yields resettable state, and a state holder
/// and a property bag each return the other.
/// </summary>
internal enum CmapFormat : int {
	Format0 = 0, Format2 = 2, Format4 = 4, Format6 = 6, Format8 = 8, Format10 = 10, Format12 = 12, Format13 = 13, Format14 = 14,
}
/// <summary>
/// Unknown is 0, which is also default(PlatformId), so an unset field reads as Unknown; every other
/// member is a nonzero uint constant.
/// </summary>
internal enum PlatformId : uint {
	Macintosh = 1095782476u, Microsoft = 1297303124u, Solaris = 1398099543u, SGI = 1397180704u, Taligent = 1413959252u, Unknown = 0u,
}
/// <summary>
/// Members 0 to 3 are contiguous and Undefined lies far outside them, so default(RenderingIntent)
/// is Perceptual, not Undefined, and a range check over 0..3 excludes Undefined.
/// </summary>
internal enum RenderingIntent : int {
	Perceptual = 0, RelativeColorimetric = 1, Saturation = 2, AbsoluteColorimetric = 3, Undefined = 1061109567,
}
/// <summary>
/// Three pairs share a value: BlueColorantTag and BlueMatrixColumnTag, GreenColorantTag and
/// GreenMatrixColumnTag, RedColorantTag and RedMatrixColumnTag. They are aliases, so a switch
/// cannot list both names of a pair as separate cases, and ToString returns the same single name
/// for either.
/// </summary>
internal enum TagSignature : int {
	AToB0Tag = 1093812784, AToB1Tag = 1093812785, AToB2Tag = 1093812786, BlueColorantTag = 1649957210, BlueMatrixColumnTag = 1649957210, BlueTRCTag = 1649693251, BToA0Tag = 1110589744, BToA1Tag = 1110589745, BToA2Tag = 1110589746, CalibrationDateTimeTag = 1667329140, CharTargetTag = 1952543335, ChromaticAdaptationTag = 1667785060, ChromaticityTag = 1667789421, ColorantOrderTag = 1668051567, ColorantTableTag = 1668051572, ColorantTableOutTag = 1668050804, ColorimetricIntentImageStateTag = 1667852659, CopyrightTag = 1668313716, CrdInfoTag = 1668441193, DataTag = 1684108385, DateTimeTag = 1685350765, DeviceMfgDescTag = 1684893284, DeviceModelDescTag = 1684890724, DeviceSettingsTag = 1684371059, DToB0Tag = 1144144432, DToB1Tag = 1144144433, DToB2Tag = 1144144434, DToB3Tag = 1144144435, BToD0Tag = 1110590512, BToD1Tag = 1110590513, BToD2Tag = 1110590514, BToD3Tag = 1110590515, GamutTag = 1734438260, GrayTRCTag = 1800688195, GreenColorantTag = 1733843290, GreenMatrixColumnTag = 1733843290, GreenTRCTag = 1733579331, LuminanceTag = 1819635049, MeasurementTag = 1835360627, MediaBlackPointTag = 1651208308, MediaWhitePointTag = 2004119668, NamedColor2Tag = 1852009522, OutputResponseTag = 1919251312, PerceptualRenderingIntentGamutTag = 1919510320, Preview0Tag = 1886545200, Preview1Tag = 1886545201, Preview2Tag = 1886545202, PrintConditionTag = 1886675822, ProfileDescriptionTag = 1684370275, ProfileSequenceDescTag = 1886610801, ProfileSequceIdTag = 1886611812, Ps2CRD0Tag = 1886610480, Ps2CRD1Tag = 1886610481, Ps2CRD2Tag = 1886610482, Ps2CRD3Tag = 1886610483, Ps2CSATag = 1886597747, Ps2RenderingIntentTag = 1886597737, RedColorantTag = 1918392666, RedMatrixColumnTag = 1918392666, RedTRCTag = 1918128707, SaturationRenderingIntentGamutTag = 1919510322, ScreeningDescTag = 1935897188, ScreeningTag = 1935897198, TechnologyTag = 1952801640, UcrBgTag = 1650877472, ViewingCondDescTag = 1987405156, ViewingConditionsTag = 1986618743,
}
/// <summary>
/// Unknown sits outside the contiguous 0..6 range of the other kinds, and default(LutType) is
/// MatrixTRC rather than Unknown.
/// </summary>
internal enum LutType : int {
	MatrixTRC = 0, Lut3D = 1, Lut4D = 2, NDLut = 3, NamedColor = 4, Mpe = 5, Monochrome = 6, Unknown = 134217727,
}
/// <summary>
/// Values run contiguously from 0 to 13, giving 14 members.
/// </summary>
internal enum ParagraphProperty : int {
	Alignment = 0, DefaultTabSize = 1, IsEastAsianLineBreakAllowed = 2, FontAlignment = 3, IsHangingPunctuationAllowed = 4, TextIdentation = 5, IsLatinLineBreakAllowed = 6, LeftMargin = 7, RightMargin = 8, RightToLeftFlowDirection = 9, DefaultRunProperties = 10, LineSpacing = 11, SpaceAfter = 12, SpaceBefore = 13,
}
/// <summary>
/// Values run contiguously from 0 to 25, giving 26 members; default(RunProperty) is
/// AlternativeLanguage.
/// </summary>
internal enum RunProperty : int {
	AlternativeLanguage = 0, Bold = 1, Baseline = 2, BookmarkLinkTarget = 3, Capitalization = 4, IsDirty = 5, HasSpellingError = 6, Italics = 7, Kerning = 8, Kumimoji = 9, Language = 10, NoProofing = 11, NormalizeHeights = 12, SmartTagsClean = 13, SmartTagID = 14, Spacing = 15, Strikethrough = 16, FontSize = 17, Underline = 18, Fill = 19, Outline = 20, HighlightColor = 21, LatinFont = 22, EastAsianFont = 23, SymbolFont = 24, ComplexScriptFont = 25,
}
internal enum TextJustification : int {
	Left = 0, Center = 1, Right = 2, Justified = 3, JustifiedLow = 4, Distributed = 5, ThaiDistributed = 6,
}
/// <summary>
/// No member has value 0, so default(PathFillMode) holds an unnamed value that matches neither
/// Alternate nor Winding.
/// </summary>
internal enum PathFillMode : int {
	Alternate = 1, Winding = 2,
}
/// <summary>
/// default(ExportFormat) is Xps.
/// </summary>
internal enum ExportFormat : int {
	Xps = 0, Aps = 1, Png = 2, Jpeg = 3, Bmp = 4, Tiff = 5, Pdf = 6,
}
internal enum EmphasisLevel : int {
	No = 0, Single = 1, Double = 2,
}
internal enum CompressionLevel : int {
	/// <summary>
	/// Named levels alias numeric ones: None and Level0 are 0, BestSpeed is 1, Default is 6 and
	/// BestCompression is 9. Valid values therefore span 0 to 9, and ToString on an aliased value
	/// may return either name.
	/// </summary>
	None = 0, Level0 = 0, BestSpeed = 1, Level1 = 1, Level2 = 2, Level3 = 3, Level4 = 4, Level5 = 5, Default = 6, Level6 = 6, Level7 = 7, Level8 = 8, BestCompression = 9, Level9 = 9,
}
internal enum CompressionMode : int {
	Compress = 0, Decompress = 1,
}
internal enum UnderlineStyle : int {
	None = 0, Words = 1, Single = 2, Double = 3, Heavy = 4, Dotted = 5, HeavyDotted = 6, Dashed = 7, HeavyDashed = 8, LongDashed = 9, HeavyLongDashed = 10, DotDash = 11, HeavyDotDash = 12, DotDotDash = 13, HeavyDotDotDash = 14, Wavy = 15, HeavyWavy = 16, DoubleWavy = 17,
}
internal enum FontKind : int {
	TTF = 0, Type1 = 1, CFF = 2, OTF = 3,
}
internal interface IStringMapper {
	string Map(string value);
}
internal interface IEnableable {
	/// <summary>
	/// The getter and setter are overloads of one method name rather than a property: Enabled()
	/// reads the flag and Enabled(bool) writes it.
	/// </summary>
	bool Enabled();
	void Enabled(bool value);
}
internal interface IResolver {
	/// <summary>
	/// The returned calculator scores through an IMeasurer, so a name resolves to a scoring
	/// strategy that the caller then drives with its own text measurer.
	/// </summary>
	IScoreCalculator Resolve(string name);
}
internal interface IMeasurer {
	double Measure(string text);
}
internal interface IContextProvider {
	IResettable GetContext();
}
internal interface IInterpolator {
	double Interpolate(double start, double end, double fraction);
}
internal interface IRangeMapper {
	double MapRange(double minimum, double maximum);
}
internal interface IFilter {
	bool Accepts(ProcessingException3 exception);
}
internal interface IScoreCalculator {
	double Score(IMeasurer measurer);
}
internal interface IScaler {
	double Scale(double value);
}
internal interface IResettable {
	bool IsReady();
	object GetState();
	void Reset();
}
/// <summary>
/// Getters return bool while the setters take string, so each implementer decides how text becomes
/// a flag value.
/// </summary>
internal interface ILayoutFlags {
	bool IsLocked();
	bool IsVisible();
	void IsLocked(string value);
	void IsVisible(string value);
}
internal interface IFlagProvider {
	ILayoutFlags GetFlags();
}
internal interface IFlushable {
	void Flush();
}
internal interface ICommitable {
	void Commit();
}
internal interface IPreviewable {
	void SetPreview(bool preview);
}
internal interface IActivatable {
	bool IsActive();
}
internal interface IPropertyBag {
	/// <summary>
	/// Four overloads share one name: with a key they read or write an arbitrary value, with no
	/// argument they return an IStateHolder, and with a holder they attach one.
	/// IStateHolder.GetStorage returns an IPropertyBag, so the two types can refer to each other.
	/// </summary>
	object Property(object key);
	void Property(object key, object value);
	IStateHolder Property();
	void Property(IStateHolder holder);
}
internal interface ITextSplitter {
	string Split(char character, int count);
	char Split(string text, int index);
	int GetSourceLength(char character);
	char GetReplacement(string text);
}
internal interface ITextSetter {
	void SetPrimaryName(string name);
	void SetFallbackName(string name);
}
internal interface IStateHolder {
	IPropertyBag GetStorage();
}
internal interface IHandlerRegistry {
	/// <summary>
	/// Handlers are registered and removed by reference, and each one receives a value together
	/// with text through IWriter.Write.
	/// </summary>
	void AddHandler(IWriter handler);
	void RemoveHandler(IWriter handler);
}
internal interface IWriter {
	void Write(object value, string text);
}
namespace Aspose.Foundation.Drawing {
	internal enum DrPenAlignment : int {
		Center = 0, Inset = 1, Outset = 2, Left = 3, Right = 4,
	}
	internal enum FontCapitals : int {
		/// <summary>
		/// No member has value 0, so default(FontCapitals) is neither Normal nor SmallCaps.
		/// </summary>
		Normal = 1, SmallCaps = 2,
	}
	internal enum GradientSpreadMethod : int {
		Pad = 0, Repeat = 1, Reflect = 2,
	}
}
namespace Aspose.Rendering {
	internal enum ApsJumpType : int {
		NoJump = 0, NextPage = 1, PreviousPage = 2, FirstPage = 3, LastPage = 4, LastSlideViewed = 5, EndShow = 6, PageNum = 7,
	}
}
namespace Aspose.Rendering.Pdf {
	internal enum PdfComplianceCore : int {
		Pdf15 = 0, PdfA1a = 1, PdfA1b = 2,
	}
	internal enum PdfDigitalSignatureHashAlgorithmCore : int {
		Sha1 = 0, Sha256 = 1, Sha384 = 2, Sha512 = 3, Md5 = 4,
	}
	internal enum PdfEncryptionAlgorithmCore : int {
		RC4_40 = 0, RC4_128 = 1,
	}
	internal enum PdfImageCompressionCore : int {
		Auto = 0, None = 1, Rle = 2, Flate = 3, LzwBaselinePredictor = 4, LzwOptimizedPredictor = 5, Jpeg = 6, Ccitt3 = 7, Ccitt4 = 8,
	}
	internal enum PdfTextCompressionCore : int {
		None = 0, Rle = 1, Lzw = 2, Flate = 3,
	}
}
namespace Aspose.Xps {
	/// <summary>
	/// Members and values match PdfDigitalSignatureHashAlgorithmCore one for one, so an integer
	/// cast between the two keeps the same algorithm.
	/// </summary>
	internal enum PdfDigitalSignatureHashAlgorithm : int {
		Sha1 = 0, Sha256 = 1, Sha384 = 2, Sha512 = 3, Md5 = 4,
	}
	public enum PdfEncryptionAlgorithm : int {
		RC4_40 = 0, RC4_128 = 1,
	}
	/// <summary>
	/// Shared members have the same values as PdfImageCompressionCore, but this enum stops at Jpeg
	/// (6). The core values Ccitt3 (7) and Ccitt4 (8) therefore have no name here.
	/// </summary>
	public enum PdfImageCompression : int {
		Auto = 0, None = 1, Rle = 2, Flate = 3, LzwBaselinePredictor = 4, LzwOptimizedPredictor = 5, Jpeg = 6,
	}
	public enum PdfTextCompression : int {
		None = 0, Rle = 1, Lzw = 2, Flate = 3,
	}
}
namespace Aspose.Xps.XpsMetadata {
	public interface IPrintTicketItem {
		string Name { get; }
	}
}
namespace Aspose.Xps.XpsModel {
	public enum XpsColorInterpolationMode : int {
		SRgbLinearInterpolation = 0, ScRgbLinearInterpolation = 1,
	}
	public enum XpsDashCap : int {
		Flat = 0, Round = 1, Square = 2, Triangle = 3,
	}
	public enum XpsFillRule : int {
		/// <summary>
		/// EvenOdd is 0 and NonZero is 1, while PathFillMode uses 1 and 2, so a direct integer cast
		/// between the two does not line up.
		/// </summary>
		EvenOdd = 0, NonZero = 1,
	}
	public enum XpsLineCap : int {
		Flat = 0, Round = 1, Square = 2, Triangle = 3,
	}
	public enum XpsLineJoin : int {
		Miter = 0, Bevel = 1, Round = 2,
	}
	public enum XpsSpreadMethod : int {
		/// <summary>
		/// Reflect and Repeat have swapped values compared with GradientSpreadMethod (Repeat 1,
		/// Reflect 2), so a direct integer cast turns Reflect into Repeat; Pad is 0 in both.
		/// </summary>
		Pad = 0, Reflect = 1, Repeat = 2,
	}
	public enum XpsStyleSimulations : int {
		/// <summary>
		/// BoldItalicSimulation (3) equals ItalicSimulation (1) OR BoldSimulation (2) bitwise,
		/// though the enum is not marked with the Flags attribute.
		/// </summary>
		None = 0, ItalicSimulation = 1, BoldSimulation = 2, BoldItalicSimulation = 3,
	}
	public enum XpsSweepDirection : int {
		Counterclockwise = 0, Clockwise = 1,
	}
	public enum XpsTileMode : int {
		/// <summary>
		/// default(XpsTileMode) is None, and the flip modes follow Tile in the order X, Y, then
		/// both.
		/// </summary>
		None = 0, Tile = 1, FlipX = 2, FlipY = 3, FlipXY = 4,
	}
}
