// Stand-in for the Live2D Cubism SDK: the namespace the title view imports; nothing of it is called.
namespace Live2D.Cubism.Rendering
{
}
