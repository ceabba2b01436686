using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface ColorPaletteRequest : IServiceRequest, ITask, IAnswerOnComplete<ColorPalette>
{
}
