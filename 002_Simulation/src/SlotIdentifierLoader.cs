/*
 * Resolves a slot's stored index as a service request. The first time Execute finds the shared
 * UiResourceCache.SlotIndexMap empty, it fills the map from a per-user text file. It then answers
 * with the index for the injected slot, or 0 when that slot has none. Inject must run before
 * Execute whenever a success callback is set.
 */
using System;
using System.IO;
using Svelto.ServiceLayer;

internal sealed class SlotIdentifierLoader : IServiceRequest, IAnswerOnComplete<uint>, IServiceRequest<SlotHolder>, ISlotIdentifierLoader
{
    SlotHolder _slotHolder;
    IServiceAnswer<uint> _answer;
    ServiceBehaviour _serviceBehaviour;

    public SlotIdentifierLoader()
    {
        _serviceBehaviour = new ServiceBehaviour(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517058718));
    }

    public void Inject(SlotHolder dependency)
    {
        _slotHolder = dependency;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<uint> answer)
    {
        _answer = answer;
        return this;
    }

    public void Execute()
    {
        // The file is read only while the shared map is empty; once the map is filled, later
        // requests use it directly.
        if (UiResourceCache.SlotIndexMap.Count == 0)
        {
            string filePath = DataPathHelper.BuildUserTag();
            if (File.Exists(filePath))
            {
                try
                {
                    string[] lines = File.ReadAllLines(filePath);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        string[] entry = lines[i].Split(':');
                        string[] slotParts = entry[0].Split('_');
                        var slotIdentifier = new UniqueSlotIdentifier(Convert.ToUInt32(slotParts[0]), Convert.ToUInt32(slotParts[1]));
                        uint slotIndex;
                        // A non-numeric index skips only that line. A line missing ':' or '_', or
                        // with a non-numeric slot part, throws and lands in the catch.
                        if (uint.TryParse(entry[1], out slotIndex))
                        {
                            UiResourceCache.SlotIndexMap[slotIdentifier] = slotIndex;
                        }
                    }
                }
                catch (Exception e)
                {
                    // On a parse failure the error is reported and the file deleted; entries read
                    // before the bad line stay in the map.
                    ErrorReporter.Report(ObfuscatedStrings.GetString(1517059395), ObfuscatedStrings.GetString(1517059345) + e.ToString(), null, null);
                    File.Delete(filePath);
                }
            }
        }

        if (_answer != null && _answer.succeed != null)
        {
            uint slotIndex;
            // Reads _slotHolder, so Inject must have been called or this line throws.
            if (UiResourceCache.SlotIndexMap.TryGetValue(_slotHolder.Slot, out slotIndex))
            {
                _answer.succeed(slotIndex);
                return;
            }
            // A slot with no stored index is answered with 0, not treated as a failure.
            _answer.succeed(0u);
            return;
        }

        // The failure callback runs only when no success callback is set.
        if (_answer != null && _answer.failed != null)
        {
            _answer.failed(_serviceBehaviour);
        }
    }
}
