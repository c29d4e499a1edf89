// Stand-in for the Prime31 AdMob plug-in's banner size and placement enums. They live in the
// global namespace, as the game names them without a namespace.
public enum AdMobAndroidAd
{
	phone_320x50,
	tablet_728x90
}

public enum AdMobAdPlacement
{
	BottomCenter
}
