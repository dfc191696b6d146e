// The native functions and globals the Module1 pieces call come from the stand-in for Motive's native core.
internal partial class Module1 : MotiveCore.NativeModule
{
}
