/// <summary>
/// String constants for Facebook user permission names, each equal to its own identifier. A caller
/// can build the permissions array passed to Login from these names instead of typing literals. The
/// class is sealed and holds only constants, so it is never instantiated for use. Because const
/// values are copied into each place that uses them, changing one requires recompiling its callers.
/// </summary>
public sealed class UserPermissions
{
    public const string user_about_me = "user_about_me";
    public const string user_activities = "user_activities";
    public const string user_birthday = "user_birthday";
    public const string user_checkins = "user_checkins";
    public const string user_education_history = "user_education_history";
    public const string user_events = "user_events";
    public const string user_groups = "user_groups";
    public const string user_hometown = "user_hometown";
    public const string user_interests = "user_interests";
    public const string user_likes = "user_likes";
    public const string user_location = "user_location";
    public const string user_notes = "user_notes";
    public const string user_online_presence = "user_online_presence";
    public const string user_photos = "user_photos";
    public const string user_photo_video_tags = "user_photo_video_tags";
    public const string user_relationships = "user_relationships"; // 恋人
    public const string user_relationship_details = "user_relationship_details";
    public const string user_religion_politics = "user_religion_politics";
    public const string user_status = "user_status";
    public const string user_videos = "user_videos";
    public const string user_website = "user_website";
    public const string user_work_history = "user_work_history";
}
