/// <summary>
/// Blend mode with horizontal and vertical ratios.
/// </summary>
internal sealed class BlendSettings
{
	/// <summary>
	/// Both ratios are fixed at construction and stay within 0 to 1.
	/// </summary>
	private readonly EffectKind m_blendMode;
	private readonly float m_horizontalRatio;
	private readonly float m_verticalRatio;

	/// <summary>
	/// Creates a new instance of BlendSettings that uses all default values.
	/// </summary>
	public BlendSettings() : this(EffectKind.None, 0.5f, 0.5f) { }

	/// <summary>
	/// Creates a new instance of BlendSettings.
	/// </summary>
	/// <param name="blendMode">Blend mode.</param>
	/// <param name="horizontalRatio">Horizontal ratio, clamped to the range [0, 1].</param>
	/// <param name="verticalRatio">Vertical ratio, clamped to the range [0, 1].</param>
	public BlendSettings(EffectKind blendMode, float horizontalRatio, float verticalRatio)
	{
		m_blendMode = blendMode;
		// Clamping example: 1.4 becomes 1, -0.2 becomes 0, and 0.3 stays 0.3.
		m_horizontalRatio = (horizontalRatio > 1) ? 1 : (horizontalRatio < 0 ? 0 : horizontalRatio);
		m_verticalRatio = (verticalRatio > 1) ? 1 : (verticalRatio < 0 ? 0 : verticalRatio);
	}

	public EffectKind BlendMode()
	{
		return m_blendMode;
	}

	public float HorizontalRatio()
	{
		return m_horizontalRatio;
	}

	public float VerticalRatio()
	{
		return m_verticalRatio;
	}

	/// <summary>
	///	Determines whether these settings hold the default values.
	/// </summary>
	public bool IsDefault()
	{
		// Each ratio is compared with 0.5 within an open tolerance of 0.01.
		return IsBlendModeNone(this.BlendMode()) && IsVerticalNearHalf(HorizontalRatio()) && IsHorizontalNearHalf(this.VerticalRatio());
	}

	public static bool IsBlendModeNone(EffectKind blendMode)
	{
		return blendMode == EffectKind.None;
	}

	public static bool IsHorizontalNearHalf(float value)
	{
		// The bounds are exclusive, so 0.49 and 0.51 themselves return false.
		if (value > 0.49f && value < 0.51f)
		{
			return true;
		}
		return false;
	}

	public static bool IsVerticalNearHalf(float value)
	{
		if (value > 0.49f && value < 0.51f)
		{
			return true;
		}
		return false;
	}
}
