// ZXing's Unity build names its reader BarcodeReader; ZXing.Net's .NET builds call the same reader
// BarcodeReaderGeneric. This subclass only gives it the name the scripts use and hands every call on.
namespace ZXing
{
	public class BarcodeReader : BarcodeReaderGeneric { }
}
