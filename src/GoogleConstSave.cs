/// <summary>
/// Holds the game-services identifier strings as compile-time constants, with names starting
/// achievement_ or leaderboard_ mixed in no sorted order. Each value is a shared fixed prefix
/// followed by the constant's own name, so the text after the prefix matches the member name. A
/// const is copied into the code that uses it when that code is compiled, so a changed value
/// reaches only assemblies built again against this class. As a static class it cannot be
/// instantiated, and members are read as GoogleConstSave.name.
/// </summary>
public static class GoogleConstSave {
	/// <summary>
	/// One of the level achievements. The level series covers 10 to 200 in steps of 10, twenty
	/// members spread through the list, so find a level by name rather than by position.
	/// </summary>
	public const string achievement_level_120 = "REPLACE_WITH_achievement_level_120";
	public const string achievement_a_job_in_italy = "REPLACE_WITH_achievement_a_job_in_italy";
	public const string achievement_aww_he_wants_to_go_offroad = "REPLACE_WITH_achievement_aww_he_wants_to_go_offroad";
	public const string achievement_who_left_this_here = "REPLACE_WITH_achievement_who_left_this_here";
	/// <summary>
	/// The first leaderboard member; leaderboards sit among the achievements rather than in a
	/// group. The double underscore in this name appears unchanged in the value.
	/// </summary>
	public const string leaderboard_stars_collected_in_1_game__multiplayer = "REPLACE_WITH_leaderboard_stars_collected_in_1_game__multiplayer";
	public const string achievement_pocket_money = "REPLACE_WITH_achievement_pocket_money";
	public const string achievement_penny_pincher = "REPLACE_WITH_achievement_penny_pincher";
	public const string achievement_braaaaaiiiinnnnnss = "REPLACE_WITH_achievement_braaaaaiiiinnnnnss";
	public const string achievement_i_like_this = "REPLACE_WITH_achievement_i_like_this";
	public const string leaderboard_stunt_mode = "REPLACE_WITH_leaderboard_stunt_mode";
	public const string achievement_cant_touch_this = "REPLACE_WITH_achievement_cant_touch_this";
	public const string achievement_its_not_the_size_that_counts = "REPLACE_WITH_achievement_its_not_the_size_that_counts";
	public const string achievement_zombie_tamer = "REPLACE_WITH_achievement_zombie_tamer";
	public const string achievement_do_a_barrel_roll = "REPLACE_WITH_achievement_do_a_barrel_roll";
	public const string achievement_level_30 = "REPLACE_WITH_achievement_level_30";
	public const string achievement_are_you_guys_even_trying = "REPLACE_WITH_achievement_are_you_guys_even_trying";
	public const string achievement_level_130 = "REPLACE_WITH_achievement_level_130";
	public const string achievement_scrooge = "REPLACE_WITH_achievement_scrooge";
	public const string achievement_on_my_first_whistle = "REPLACE_WITH_achievement_on_my_first_whistle";
	public const string achievement_priority_mail = "REPLACE_WITH_achievement_priority_mail";
	public const string achievement_allamerican_muscle = "REPLACE_WITH_achievement_allamerican_muscle";
	public const string achievement_ground_control = "REPLACE_WITH_achievement_ground_control";
	public const string achievement_look_ma_no_hands = "REPLACE_WITH_achievement_look_ma_no_hands";
	public const string achievement_winning_in_luxury = "REPLACE_WITH_achievement_winning_in_luxury";
	public const string achievement_i_like_flags = "REPLACE_WITH_achievement_i_like_flags";
	public const string achievement_on_my_second_whistle = "REPLACE_WITH_achievement_on_my_second_whistle";
	public const string achievement_getting_dizzy_now = "REPLACE_WITH_achievement_getting_dizzy_now";
	public const string achievement_this_isnt_a_football_game = "REPLACE_WITH_achievement_this_isnt_a_football_game";
	public const string achievement_panzer_vor = "REPLACE_WITH_achievement_panzer_vor";
	/// <summary>
	/// The digit in this name is only identifier text; nothing in this class counts or checks
	/// attempts.
	/// </summary>
	public const string leaderboard_points_collected_in_4_attempts_in_pinball = "REPLACE_WITH_leaderboard_points_collected_in_4_attempts_in_pinball";
	public const string achievement_clarkson_style = "REPLACE_WITH_achievement_clarkson_style";
	public const string achievement_this_one_is_mine = "REPLACE_WITH_achievement_this_one_is_mine";
	public const string achievement_groovy_baby = "REPLACE_WITH_achievement_groovy_baby";
	public const string achievement_level_140 = "REPLACE_WITH_achievement_level_140";
	public const string achievement_bomb_on_the_bus = "REPLACE_WITH_achievement_bomb_on_the_bus";
	/// <summary>
	/// A distinct member from the multiplayer flags leaderboard further down, with its own value,
	/// so the two are never interchangeable.
	/// </summary>
	public const string leaderboard_flags_collected_in_a_round = "REPLACE_WITH_leaderboard_flags_collected_in_a_round";
	public const string achievement_zombie_school_graduate = "REPLACE_WITH_achievement_zombie_school_graduate";
	public const string achievement_found_a_wrench = "REPLACE_WITH_achievement_found_a_wrench";
	public const string achievement_getting_a_bit_clich_now = "REPLACE_WITH_achievement_getting_a_bit_clich_now";
	public const string achievement_on_her_majestys_secret_service = "REPLACE_WITH_achievement_on_her_majestys_secret_service";
	public const string achievement_level_50 = "REPLACE_WITH_achievement_level_50";
	public const string achievement_two_games_in_one = "REPLACE_WITH_achievement_two_games_in_one";
	public const string achievement_level_150 = "REPLACE_WITH_achievement_level_150";
	public const string achievement_a_drive_in_the_park = "REPLACE_WITH_achievement_a_drive_in_the_park";
	public const string achievement_i_believe_i_can_fly = "REPLACE_WITH_achievement_i_believe_i_can_fly";
	public const string achievement_taking_out_the_trash = "REPLACE_WITH_achievement_taking_out_the_trash";
	public const string achievement_is_it_a_bird = "REPLACE_WITH_achievement_is_it_a_bird";
	/// <summary>
	/// Being const, any of these strings can serve as a switch case label or an attribute argument,
	/// which a static readonly field could not.
	/// </summary>
	public const string leaderboard_bowling_mode__beta = "REPLACE_WITH_leaderboard_bowling_mode__beta";
	public const string achievement_the_flag_conqueror = "REPLACE_WITH_achievement_the_flag_conqueror";
	/// <summary>
	/// The compiler interns string literals, so any other literal with the same text refers to the
	/// same string instance as this constant.
	/// </summary>
	public const string leaderboard_most_wins_as_a_zombie__multiplayer = "REPLACE_WITH_leaderboard_most_wins_as_a_zombie__multiplayer";
	public const string achievement_pretty_fly_for_a_stunt_guy = "REPLACE_WITH_achievement_pretty_fly_for_a_stunt_guy";
	public const string achievement_i_could_race_all_day = "REPLACE_WITH_achievement_i_could_race_all_day";
	public const string achievement_level_60 = "REPLACE_WITH_achievement_level_60";
	public const string leaderboard_military_mayhem = "REPLACE_WITH_leaderboard_military_mayhem";
	public const string achievement_level_160 = "REPLACE_WITH_achievement_level_160";
	public const string achievement_the_flag_emperor = "REPLACE_WITH_achievement_the_flag_emperor";
	public const string achievement_thanks_for_all_the_fish = "REPLACE_WITH_achievement_thanks_for_all_the_fish";
	/// <summary>
	/// Digits inside a name such as this one are allowed by C# after the first character of an
	/// identifier, and the value keeps them.
	/// </summary>
	public const string achievement_the_power_of_64bit = "REPLACE_WITH_achievement_the_power_of_64bit";
	public const string achievement_there_we_go = "REPLACE_WITH_achievement_there_we_go";
	public const string leaderboard_race_mode_endurance__most_laps_in_1_game = "REPLACE_WITH_leaderboard_race_mode_endurance__most_laps_in_1_game";
	public const string achievement_flag_hoarder = "REPLACE_WITH_achievement_flag_hoarder";
	public const string achievement_art_of_the_zombie = "REPLACE_WITH_achievement_art_of_the_zombie";
	/// <summary>
	/// Top of the level series, with level_10 at the bottom. Only multiples of 10 have members, so
	/// level 125, for example, has no constant.
	/// </summary>
	public const string achievement_level_200 = "REPLACE_WITH_achievement_level_200";
	public const string achievement_top_of_the_podium = "REPLACE_WITH_achievement_top_of_the_podium";
	public const string leaderboard_most_stars_collected_in_60_seconds = "REPLACE_WITH_leaderboard_most_stars_collected_in_60_seconds";
	public const string achievement_level_70 = "REPLACE_WITH_achievement_level_70";
	public const string achievement_check_out_the_rich_kid = "REPLACE_WITH_achievement_check_out_the_rich_kid";
	public const string achievement_level_170 = "REPLACE_WITH_achievement_level_170";
	public const string achievement_on_home_turf = "REPLACE_WITH_achievement_on_home_turf";
	public const string achievement_needs_more_flames = "REPLACE_WITH_achievement_needs_more_flames";
	public const string achievement_which_way_is_london = "REPLACE_WITH_achievement_which_way_is_london";
	public const string achievement_welcome_to_stunt_car_racing = "REPLACE_WITH_achievement_welcome_to_stunt_car_racing";
	public const string achievement_didnt_need_them_anyway = "REPLACE_WITH_achievement_didnt_need_them_anyway";
	public const string achievement_bank_job_newbie = "REPLACE_WITH_achievement_bank_job_newbie";
	public const string achievement_clutch_finish = "REPLACE_WITH_achievement_clutch_finish";
	public const string achievement_level_80 = "REPLACE_WITH_achievement_level_80";
	public const string achievement_level_180 = "REPLACE_WITH_achievement_level_180";
	public const string achievement_im_just_a_teenage_dirtbike_baby = "REPLACE_WITH_achievement_im_just_a_teenage_dirtbike_baby";
	public const string achievement_level_100 = "REPLACE_WITH_achievement_level_100";
	public const string achievement_take_off = "REPLACE_WITH_achievement_take_off";
	public const string achievement_keep_it_steady = "REPLACE_WITH_achievement_keep_it_steady";
	public const string achievement_just_the_way_i_like_it = "REPLACE_WITH_achievement_just_the_way_i_like_it";
	public const string achievement_powaaaaaaaaaah = "REPLACE_WITH_achievement_powaaaaaaaaaah";
	public const string achievement_level_40 = "REPLACE_WITH_achievement_level_40";
	public const string leaderboard_flags_collected_in_1_game__multiplayer = "REPLACE_WITH_leaderboard_flags_collected_in_1_game__multiplayer";
	public const string achievement_shaken_not_stirred = "REPLACE_WITH_achievement_shaken_not_stirred";
	public const string achievement_in_the_navy = "REPLACE_WITH_achievement_in_the_navy";
	public const string achievement_not_gone_according_to_plan = "REPLACE_WITH_achievement_not_gone_according_to_plan";
	public const string achievement_level_90 = "REPLACE_WITH_achievement_level_90";
	public const string achievement_i_can_race_all_night = "REPLACE_WITH_achievement_i_can_race_all_night";
	/// <summary>
	/// Lowest member of the level series.
	/// </summary>
	public const string achievement_level_10 = "REPLACE_WITH_achievement_level_10";
	public const string achievement_level_190 = "REPLACE_WITH_achievement_level_190";
	public const string achievement_wheres_my_rider = "REPLACE_WITH_achievement_wheres_my_rider";
	public const string achievement_level_110 = "REPLACE_WITH_achievement_level_110";
	public const string achievement_youve_got_green_on_you = "REPLACE_WITH_achievement_youve_got_green_on_you";
	public const string achievement_head_on = "REPLACE_WITH_achievement_head_on";
	public const string achievement_how_did_they_miss_this = "REPLACE_WITH_achievement_how_did_they_miss_this";
	public const string achievement_all_the_flags_belong_to_me = "REPLACE_WITH_achievement_all_the_flags_belong_to_me";
	public const string achievement_port_pilot = "REPLACE_WITH_achievement_port_pilot";
	public const string achievement_gonna_need_a_bigger_vault = "REPLACE_WITH_achievement_gonna_need_a_bigger_vault";
	public const string achievement_special_delivery = "REPLACE_WITH_achievement_special_delivery";
	public const string achievement_zombie_training_wheels = "REPLACE_WITH_achievement_zombie_training_wheels";
	public const string leaderboard_zombie_survivor_win_rate__multiplayer = "REPLACE_WITH_leaderboard_zombie_survivor_win_rate__multiplayer";
	public const string achievement_time_to_buy_an_island = "REPLACE_WITH_achievement_time_to_buy_an_island";
	public const string achievement_level_20 = "REPLACE_WITH_achievement_level_20";
	/// <summary>
	/// The last member. Declaration order has no effect on const values, so a new constant can go
	/// anywhere; to match the others, its value would be the same prefix followed by its own name.
	/// </summary>
	public const string achievement_copy_blue_leader = "REPLACE_WITH_achievement_copy_blue_leader";
}
