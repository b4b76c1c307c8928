/*
 * Holds one process-wide RegistryHolder and a static ResourceCollection, and fills that collection
 * once, when the type is first used, with two 256-slot string tables registered under two
 * looked-up names. Callers reach both through Instance(). The instance also carries an OutputMode
 * that starts at Default and can be switched with SetMode, plus a fixed protocol number. The
 * registry is static, so it is the same collection whichever holder reads it, while the mode lives
 * on each instance.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed partial class RegistryHolder
{
	/// <summary>
	/// The object Instance() returns. It is assigned once in the static constructor and never
	/// reassigned in this class, so every Instance() call yields the same object.
	/// </summary>
	private static RegistryHolder instance;
	/// <summary>
	/// Static rather than per instance, so GetRegistry on any RegistryHolder, including one made
	/// with the public constructor, returns this same collection.
	/// </summary>
	private static ResourceCollection registry;

	/// <summary>
	/// Runs once, before the first use of the type. Both assignments must come before the Register
	/// calls, which go through Instance() and GetRegistry(). If instance were still null, the first
	/// call would throw NullReferenceException, which inside a static constructor surfaces as
	/// TypeInitializationException and leaves the type unusable.
	/// </summary>
	static RegistryHolder()
	{
		instance = new RegistryHolder();
		// Created before any Register call, so the two lines below have a collection to add the
		// tables to.
		registry = new ResourceCollection();
		// Reading KeyTable.PrimaryKeys here triggers KeyTable's own static initialization, so both
		// arrays, with all their lookups, are built during this constructor. The primary table is
		// registered first, then the secondary one.
		Instance().GetRegistry().Register(StringTable.Lookup(-823263742), KeyTable.PrimaryKeys);
		// Both registration names come from StringTable, so whatever those lookups return is the
		// key under which each table is found.
		Instance().GetRegistry().Register(StringTable.Lookup(-823263695), KeyTable.SecondaryKeys);
	}

	/// <summary>
	/// Instance state that starts at Default. On the shared instance, a SetMode call changes the
	/// mode that every later GetMode caller sees.
	/// </summary>
	private OutputMode mode = OutputMode.Default;

	/// <summary>
	/// Public, so further holders can be made. Each gets its own mode starting at Default but
	/// shares the static registry, and none of them replaces the object Instance() returns.
	/// </summary>
	public RegistryHolder()
	{
	}

	/// <summary>
	/// Needs no null check or lock, because the runtime runs the static constructor, which assigns
	/// the field, before this method can execute.
	/// </summary>
	public static RegistryHolder Instance()
	{
		return instance;
	}

	/// <summary>
	/// A constant 3, not stored or derived. It depends neither on the mode nor on what the registry
	/// holds.
	/// </summary>
	public int ProtocolVersion()
	{
		return 3;
	}

	/// <summary>
	/// Reads the field on every call, so a change made through SetMode shows up at the next call on
	/// the same instance.
	/// </summary>
	public OutputMode GetMode()
	{
		return mode;
	}

	/// <summary>
	/// Takes effect immediately. Any value of the enum type, including a cast value outside the two
	/// named members, is stored as given.
	/// </summary>
	public void SetMode(OutputMode value)
	{
		mode = value;
	}

	/// <summary>
	/// Returns the static collection itself rather than a per-instance one, so every holder hands
	/// out the same object.
	/// </summary>
	public ResourceCollection GetRegistry()
	{
		return registry;
	}

	/// <summary>
	/// A container for the two static arrays. The static constructor reaches them through the type
	/// name.
	/// </summary>
	internal sealed class KeyTable
	{
		/// <summary>
		/// Its instances carry no state; both tables are static fields.
		/// </summary>
		public KeyTable()
		{
		}

		/// <summary>
		/// 256 slots in four parts. Indices 0 to 31 are null, 32 to 126 hold 95 looked-up strings,
		/// and 127 to 160 are null again. Indices 161 to 255 hold strings except for the null slots
		/// at 240 and 255, so a reader of this table must allow for null at those positions. Each
		/// non-null slot calls StringTable.Lookup once, during KeyTable's static initialization.
		/// Changing a slot means changing the number at that position while keeping the length at
		/// 256, so that later indices do not shift.
		/// </summary>
		public static readonly string[] PrimaryKeys = new string[]
		{
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			StringTable.Lookup(-823333755), StringTable.Lookup(-823288438), StringTable.Lookup(-823349795), StringTable.Lookup(-823288342),
			StringTable.Lookup(-823349998), StringTable.Lookup(-823288383), StringTable.Lookup(-823288367), StringTable.Lookup(-823343345),
			StringTable.Lookup(-823288521), StringTable.Lookup(-823288572), StringTable.Lookup(-823343486), StringTable.Lookup(-823288478),
			StringTable.Lookup(-823288466), StringTable.Lookup(-823343285), StringTable.Lookup(-823288508), StringTable.Lookup(-823288496),
			StringTable.Lookup(-823288481), StringTable.Lookup(-823288667), StringTable.Lookup(-823288653), StringTable.Lookup(-823288641),
			StringTable.Lookup(-823288694), StringTable.Lookup(-823288687), StringTable.Lookup(-823288673), StringTable.Lookup(-823288597),
			StringTable.Lookup(-823288585), StringTable.Lookup(-823288638), StringTable.Lookup(-823288626), StringTable.Lookup(-823288610),
			StringTable.Lookup(-823288795), StringTable.Lookup(-823288783), StringTable.Lookup(-823288829), StringTable.Lookup(-823288814),
			StringTable.Lookup(-823350019), StringTable.Lookup(-823281143), StringTable.Lookup(-823281132), StringTable.Lookup(-823282376),
			StringTable.Lookup(-823349906), StringTable.Lookup(-823281085), StringTable.Lookup(-823282382), StringTable.Lookup(-823281056),
			StringTable.Lookup(-823281068), StringTable.Lookup(-823282257), StringTable.Lookup(-823334391), StringTable.Lookup(-823282245),
			StringTable.Lookup(-823282300), StringTable.Lookup(-823282291), StringTable.Lookup(-823282278), StringTable.Lookup(-823282195),
			StringTable.Lookup(-823282182), StringTable.Lookup(-823282272), StringTable.Lookup(-823282240), StringTable.Lookup(-823282228),
			StringTable.Lookup(-823282214), StringTable.Lookup(-823282396), StringTable.Lookup(-823334243), StringTable.Lookup(-823348630),
			StringTable.Lookup(-823282205), StringTable.Lookup(-823282426), StringTable.Lookup(-823281074), StringTable.Lookup(-823288007),
			StringTable.Lookup(-823344763), StringTable.Lookup(-823288036), StringTable.Lookup(-823344405), StringTable.Lookup(-823287997),
			StringTable.Lookup(-823368094), StringTable.Lookup(-823282454), StringTable.Lookup(-823282447), StringTable.Lookup(-823281771),
			StringTable.Lookup(-823282487), StringTable.Lookup(-823282469), StringTable.Lookup(-823281777), StringTable.Lookup(-823282435),
			StringTable.Lookup(-823282644), StringTable.Lookup(-823282681), StringTable.Lookup(-823334295), StringTable.Lookup(-823282669),
			StringTable.Lookup(-823282660), StringTable.Lookup(-823333861), StringTable.Lookup(-823282569), StringTable.Lookup(-823282610),
			StringTable.Lookup(-823282601), StringTable.Lookup(-823282632), StringTable.Lookup(-823282595), StringTable.Lookup(-823281751),
			StringTable.Lookup(-823281737), StringTable.Lookup(-823281791), StringTable.Lookup(-823334363), StringTable.Lookup(-823281681),
			StringTable.Lookup(-823282564), StringTable.Lookup(-823281693), StringTable.Lookup(-823282650), StringTable.Lookup(-823288209),
			StringTable.Lookup(-823333663), StringTable.Lookup(-823288196), StringTable.Lookup(-823350035),
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null,
			StringTable.Lookup(-823334204), StringTable.Lookup(-823341257), StringTable.Lookup(-823344918), StringTable.Lookup(-823341422),
			StringTable.Lookup(-823343417), StringTable.Lookup(-823291177), StringTable.Lookup(-823350352), StringTable.Lookup(-823333430),
			StringTable.Lookup(-823350383), StringTable.Lookup(-823351215), StringTable.Lookup(-823343724), StringTable.Lookup(-823342507),
			StringTable.Lookup(-823343705), StringTable.Lookup(-823343692), StringTable.Lookup(-823343740), StringTable.Lookup(-823289484),
			StringTable.Lookup(-823289532), StringTable.Lookup(-823341312), StringTable.Lookup(-823344903), StringTable.Lookup(-823289176),
			StringTable.Lookup(-823343372), StringTable.Lookup(-823343325), StringTable.Lookup(-823341184), StringTable.Lookup(-823290515),
			StringTable.Lookup(-823344975), StringTable.Lookup(-823345017), StringTable.Lookup(-823344848), StringTable.Lookup(-823341084),
			StringTable.Lookup(-823368080), StringTable.Lookup(-823368121), StringTable.Lookup(-823343861), StringTable.Lookup(-823343016),
			StringTable.Lookup(-823342887), StringTable.Lookup(-823343042), StringTable.Lookup(-823343057), StringTable.Lookup(-823349259),
			StringTable.Lookup(-823349358), StringTable.Lookup(-823343310), StringTable.Lookup(-823343498), StringTable.Lookup(-823343550),
			StringTable.Lookup(-823350242), StringTable.Lookup(-823349332), StringTable.Lookup(-823344358), StringTable.Lookup(-823350214),
			StringTable.Lookup(-823350207), StringTable.Lookup(-823343300), StringTable.Lookup(-823350103), StringTable.Lookup(-823343405),
			StringTable.Lookup(-823349947), StringTable.Lookup(-823386017), StringTable.Lookup(-823377789), StringTable.Lookup(-823377691),
			StringTable.Lookup(-823343249), StringTable.Lookup(-823343391), StringTable.Lookup(-823344439), StringTable.Lookup(-823289574),
			StringTable.Lookup(-823343597), StringTable.Lookup(-823343517), StringTable.Lookup(-823349811), StringTable.Lookup(-823349885),
			StringTable.Lookup(-823343926), StringTable.Lookup(-823349781), StringTable.Lookup(-823343911), StringTable.Lookup(-823331847),
			StringTable.Lookup(-823329293), StringTable.Lookup(-823368102), StringTable.Lookup(-823369298), StringTable.Lookup(-823369342),
			StringTable.Lookup(-823343233), StringTable.Lookup(-823369328), StringTable.Lookup(-823369242), StringTable.Lookup(-823369228),
			StringTable.Lookup(-823369272), StringTable.Lookup(-823369252), StringTable.Lookup(-823369424), StringTable.Lookup(-823369466),
			StringTable.Lookup(-823369451), StringTable.Lookup(-823369365), StringTable.Lookup(-823369355), null,
			StringTable.Lookup(-823329344), StringTable.Lookup(-823343539), StringTable.Lookup(-823349449), StringTable.Lookup(-823369398),
			StringTable.Lookup(-823349478), StringTable.Lookup(-823369383), StringTable.Lookup(-823369556), StringTable.Lookup(-823369597),
			StringTable.Lookup(-823369580), StringTable.Lookup(-823369495), StringTable.Lookup(-823369534), StringTable.Lookup(-823369519),
			StringTable.Lookup(-823369691), StringTable.Lookup(-823369672), null
		};

		/// <summary>
		/// Laid out exactly like PrimaryKeys: 256 slots, null at 0 to 31, 127 to 160, 240 and 255,
		/// with strings everywhere else. The same index therefore lands on the same kind of slot,
		/// null or string, in both tables. Slot 32 uses the same lookup number as slot 32 of
		/// PrimaryKeys. Adding or removing an entry here without doing the same in PrimaryKeys
		/// shifts every later index out of step with that table.
		/// </summary>
		public static readonly string[] SecondaryKeys = new string[]
		{
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			StringTable.Lookup(-823333755), StringTable.Lookup(-823265560), StringTable.Lookup(-823265565), StringTable.Lookup(-823265638),
			StringTable.Lookup(-823265649), StringTable.Lookup(-823265658), StringTable.Lookup(-823265607), StringTable.Lookup(-823265616),
			StringTable.Lookup(-823265627), StringTable.Lookup(-823265442), StringTable.Lookup(-823265453), StringTable.Lookup(-823265467),
			StringTable.Lookup(-823265409), StringTable.Lookup(-823265423), StringTable.Lookup(-823265429), StringTable.Lookup(-823265507),
			StringTable.Lookup(-823265513), StringTable.Lookup(-823265528), StringTable.Lookup(-823265534), StringTable.Lookup(-823265484),
			StringTable.Lookup(-823265490), StringTable.Lookup(-823265504), StringTable.Lookup(-823265318), StringTable.Lookup(-823265332),
			StringTable.Lookup(-823265338), StringTable.Lookup(-823265288), StringTable.Lookup(-823265294), StringTable.Lookup(-823265308),
			StringTable.Lookup(-823265378), StringTable.Lookup(-823265392), StringTable.Lookup(-823265397), StringTable.Lookup(-823265406),
			StringTable.Lookup(-823265355), StringTable.Lookup(-823265364), StringTable.Lookup(-823265370), StringTable.Lookup(-823266216),
			StringTable.Lookup(-823266222), StringTable.Lookup(-823266236), StringTable.Lookup(-823266178), StringTable.Lookup(-823266192),
			StringTable.Lookup(-823266198), StringTable.Lookup(-823266276), StringTable.Lookup(-823266282), StringTable.Lookup(-823266296),
			StringTable.Lookup(-823266302), StringTable.Lookup(-823266252), StringTable.Lookup(-823266258), StringTable.Lookup(-823266272),
			StringTable.Lookup(-823266086), StringTable.Lookup(-823266100), StringTable.Lookup(-823266106), StringTable.Lookup(-823266056),
			StringTable.Lookup(-823266062), StringTable.Lookup(-823266076), StringTable.Lookup(-823266146), StringTable.Lookup(-823266160),
			StringTable.Lookup(-823266166), StringTable.Lookup(-823266116), StringTable.Lookup(-823266122), StringTable.Lookup(-823266136),
			StringTable.Lookup(-823266142), StringTable.Lookup(-823265964), StringTable.Lookup(-823265970), StringTable.Lookup(-823265984),
			StringTable.Lookup(-823265926), StringTable.Lookup(-823265940), StringTable.Lookup(-823265946), StringTable.Lookup(-823266024),
			StringTable.Lookup(-823266030), StringTable.Lookup(-823266044), StringTable.Lookup(-823265986), StringTable.Lookup(-823266000),
			StringTable.Lookup(-823266006), StringTable.Lookup(-823265828), StringTable.Lookup(-823265834), StringTable.Lookup(-823265848),
			StringTable.Lookup(-823265854), StringTable.Lookup(-823265804), StringTable.Lookup(-823265810), StringTable.Lookup(-823265824),
			StringTable.Lookup(-823265894), StringTable.Lookup(-823265905), StringTable.Lookup(-823265919), StringTable.Lookup(-823265862),
			StringTable.Lookup(-823265876), StringTable.Lookup(-823265882), StringTable.Lookup(-823264680), StringTable.Lookup(-823264686),
			StringTable.Lookup(-823264700), StringTable.Lookup(-823264642), StringTable.Lookup(-823264656), StringTable.Lookup(-823264662),
			StringTable.Lookup(-823264740), StringTable.Lookup(-823264746), StringTable.Lookup(-823264760),
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null,
			StringTable.Lookup(-823264707), StringTable.Lookup(-823264714), StringTable.Lookup(-823264725), StringTable.Lookup(-823264548),
			StringTable.Lookup(-823264559), StringTable.Lookup(-823264566), StringTable.Lookup(-823264513), StringTable.Lookup(-823264528),
			StringTable.Lookup(-823264539), StringTable.Lookup(-823264610), StringTable.Lookup(-823264621), StringTable.Lookup(-823264636),
			StringTable.Lookup(-823264583), StringTable.Lookup(-823264590), StringTable.Lookup(-823264601), StringTable.Lookup(-823264424),
			StringTable.Lookup(-823264435), StringTable.Lookup(-823264442), StringTable.Lookup(-823264389), StringTable.Lookup(-823264404),
			StringTable.Lookup(-823264415), StringTable.Lookup(-823264486), StringTable.Lookup(-823264497), StringTable.Lookup(-823264512),
			StringTable.Lookup(-823264459), StringTable.Lookup(-823264466), StringTable.Lookup(-823264477), StringTable.Lookup(-823264300),
			StringTable.Lookup(-823264311), StringTable.Lookup(-823264318), StringTable.Lookup(-823264265), StringTable.Lookup(-823264280),
			StringTable.Lookup(-823264355), StringTable.Lookup(-823264362), StringTable.Lookup(-823264373), StringTable.Lookup(-823264324),
			StringTable.Lookup(-823264335), StringTable.Lookup(-823264342), StringTable.Lookup(-823265185), StringTable.Lookup(-823265200),
			StringTable.Lookup(-823265211), StringTable.Lookup(-823265154), StringTable.Lookup(-823265165), StringTable.Lookup(-823265180),
			StringTable.Lookup(-823265255), StringTable.Lookup(-823265262), StringTable.Lookup(-823265273), StringTable.Lookup(-823265224),
			StringTable.Lookup(-823265235), StringTable.Lookup(-823265242), StringTable.Lookup(-823265061), StringTable.Lookup(-823265076),
			StringTable.Lookup(-823265087), StringTable.Lookup(-823265030), StringTable.Lookup(-823265041), StringTable.Lookup(-823265056),
			StringTable.Lookup(-823265131), StringTable.Lookup(-823265138), StringTable.Lookup(-823265149), StringTable.Lookup(-823265100),
			StringTable.Lookup(-823265111), StringTable.Lookup(-823265118), StringTable.Lookup(-823264937), StringTable.Lookup(-823264952),
			StringTable.Lookup(-823264899), StringTable.Lookup(-823264906), StringTable.Lookup(-823264917), StringTable.Lookup(-823264996),
			StringTable.Lookup(-823265007), StringTable.Lookup(-823265014), StringTable.Lookup(-823264961), StringTable.Lookup(-823264976),
			StringTable.Lookup(-823264987), StringTable.Lookup(-823264802), StringTable.Lookup(-823264813), StringTable.Lookup(-823264828),
			StringTable.Lookup(-823264775), StringTable.Lookup(-823264782), StringTable.Lookup(-823264793), null,
			StringTable.Lookup(-823264872), StringTable.Lookup(-823264883), StringTable.Lookup(-823264890), StringTable.Lookup(-823264837),
			StringTable.Lookup(-823264852), StringTable.Lookup(-823264863), StringTable.Lookup(-823263654), StringTable.Lookup(-823263665),
			StringTable.Lookup(-823263680), StringTable.Lookup(-823263627), StringTable.Lookup(-823263634), StringTable.Lookup(-823263645),
			StringTable.Lookup(-823263724), StringTable.Lookup(-823263735), null
		};
	}
}
