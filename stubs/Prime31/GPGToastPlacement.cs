// Stand-in for the Prime31 Play Game Services plug-in's enum of where its toasts appear.
namespace Prime31
{
	public enum GPGToastPlacement
	{
		Top
	}
}
