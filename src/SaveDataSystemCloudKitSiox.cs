/// <summary>
/// The iOS saver: iCloud keeps the same one saved string as the Android cloud, so it saves as
/// SaveDataSystemAndroid does.
/// </summary>
public class SaveDataSystemCloudKitSiox : SaveDataSystemAndroid {
}
