using UnityEngine;


public class SaveDataManager {
	private static AbstractSaveDataSystem _instance;

	public static AbstractSaveDataSystem getSystem () {
		#if UNITY_ANDROID
		if (_instance == null) _instance = new SaveDataSystemAndroid();
		#elif UNITY_IPHONE
		if (_instance == null) _instance = new SaveDataSystemCloudKitSiox();
		#else
		if (_instance == null) _instance = new SaveDataSystemDekstop();
		#endif
		
		return _instance;
	}
}
