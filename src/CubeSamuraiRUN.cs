/// <summary>
/// Static string constants for three leaderboards, ten achievement families with a bronze, silver
/// and gold tier each, and the app package name. They sit in one static class so that callers refer
/// to them by name and not by literal strings. Nothing here runs code or holds state.
/// </summary>
public static class CubeSamuraiRUN {
	/// <summary>
	/// Each value is const, so it is copied into the calling code when that code compiles; a
	/// changed string takes effect only after the callers are rebuilt as well.
	/// </summary>
	public const string leaderboard_total_kills = "LEADERBOARD_ID_TOTAL_KILLS";
	/// <summary>
	/// Achievements come in tiers listed in no set order; each tier has its own identifier, so code
	/// that grants a family must choose the tier constant itself.
	/// </summary>
	public const string achievement_stone_cone_killer_silver = "ACHIEVEMENT_ID_STONE_CONE_KILLER_SILVER";
	public const string achievement_phoenix_rising_gold = "ACHIEVEMENT_ID_PHOENIX_RISING_GOLD";
	public const string achievement_faster_than_a_coyote_bronze = "ACHIEVEMENT_ID_FASTER_THAN_A_COYOTE_BRONZE";
	public const string achievement_armoured_samurai_silver = "ACHIEVEMENT_ID_ARMOURED_SAMURAI_SILVER";
	public const string achievement_phoenix_rising_bronze = "ACHIEVEMENT_ID_PHOENIX_RISING_BRONZE";
	public const string achievement_magnet_man_gold = "ACHIEVEMENT_ID_MAGNET_MAN_GOLD";
	public const string achievement_slamageddon_bronze = "ACHIEVEMENT_ID_SLAMAGEDDON_BRONZE";
	public const string achievement_fashion_sense_bronze = "ACHIEVEMENT_ID_FASHION_SENSE_BRONZE";
	public const string achievement_slamageddon_gold = "ACHIEVEMENT_ID_SLAMAGEDDON_GOLD";
	public const string achievement_dream_walker_bronze = "ACHIEVEMENT_ID_DREAM_WALKER_BRONZE";
	public const string achievement_around_the_world_silver = "ACHIEVEMENT_ID_AROUND_THE_WORLD_SILVER";
	public const string achievement_magnet_man_silver = "ACHIEVEMENT_ID_MAGNET_MAN_SILVER";
	public const string achievement_faster_than_a_coyote_gold = "ACHIEVEMENT_ID_FASTER_THAN_A_COYOTE_GOLD";
	public const string achievement_armoured_samurai_bronze = "ACHIEVEMENT_ID_ARMOURED_SAMURAI_BRONZE";
	public const string achievement_dream_walker_gold = "ACHIEVEMENT_ID_DREAM_WALKER_GOLD";
	public const string achievement_magnet_man_bronze = "ACHIEVEMENT_ID_MAGNET_MAN_BRONZE";
	public const string achievement_around_the_world_bronze = "ACHIEVEMENT_ID_AROUND_THE_WORLD_BRONZE";
	/// <summary>
	/// package_name stands among the identifiers but is the app's package name, not an achievement
	/// or leaderboard id.
	/// </summary>
	public const string package_name = "com.PelbeNia.CubeSamuraiRun";
	public const string achievement_i_think_this_is_yours_silver = "ACHIEVEMENT_ID_I_THINK_THIS_IS_YOURS_SILVER";
	public const string achievement_around_the_world_gold = "ACHIEVEMENT_ID_AROUND_THE_WORLD_GOLD";
	public const string achievement_i_think_this_is_yours_gold = "ACHIEVEMENT_ID_I_THINK_THIS_IS_YOURS_GOLD";
	public const string achievement_dream_walker_silver = "ACHIEVEMENT_ID_DREAM_WALKER_SILVER";
	public const string achievement_stone_cone_killer_gold = "ACHIEVEMENT_ID_STONE_CONE_KILLER_GOLD";
	public const string achievement_armoured_samurai_gold = "ACHIEVEMENT_ID_ARMOURED_SAMURAI_GOLD";
	public const string achievement_faster_than_a_coyote_silver = "ACHIEVEMENT_ID_FASTER_THAN_A_COYOTE_SILVER";
	public const string achievement_fashion_sense_gold = "ACHIEVEMENT_ID_FASHION_SENSE_GOLD";
	public const string achievement_phoenix_rising_silver = "ACHIEVEMENT_ID_PHOENIX_RISING_SILVER";
	public const string achievement_fashion_sense_silver = "ACHIEVEMENT_ID_FASHION_SENSE_SILVER";
	public const string achievement_i_think_this_is_yours_bronze = "ACHIEVEMENT_ID_I_THINK_THIS_IS_YOURS_BRONZE";
	/// <summary>
	/// With leaderboard_total_kills at the top, these make three leaderboards in all.
	/// </summary>
	public const string leaderboard_longest_run = "LEADERBOARD_ID_LONGEST_RUN";
	public const string leaderboard_bosses_killed = "LEADERBOARD_ID_BOSSES_KILLED";
	public const string achievement_slamageddon_silver = "ACHIEVEMENT_ID_SLAMAGEDDON_SILVER";
	public const string achievement_stone_cone_killer_bronze = "ACHIEVEMENT_ID_STONE_CONE_KILLER_BRONZE";
}
