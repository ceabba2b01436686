using Svelto.ServiceLayer;

internal interface ColorPaletteRequest : IServiceRequest, IAnswerOnComplete<ColorPalette>
{
}
