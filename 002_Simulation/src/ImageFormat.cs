internal enum ImageFormat
{
	Jpg,
	Png
}
