using System;
using System.Collections.Generic;
using System.IO;
using Svelto.ServiceLayer;

internal sealed class due : IServiceRequest, IServiceRequest<SlotReference>, IAnswerOnComplete<uint>, SaveSlotVersionRequest
{
    SlotReference _slotReference;
    IServiceAnswer<uint> _answer;
    ServiceBehaviour _serviceBehaviour;

    public due()
    {
        _serviceBehaviour = new ServiceBehaviour(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517058718));
    }

    public void Inject(SlotReference dependency)
    {
        _slotReference = dependency;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<uint> answer)
    {
        _answer = answer;
        return this;
    }

    public void Execute()
    {
        string filePath = DataPathHelper.BuildUserTag();
        try
        {
            if (UiResourceCache.SlotIndexMap.Count == 0 && File.Exists(filePath))
            {
                string[] lines = File.ReadAllLines(filePath);
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] entry = lines[i].Split(':');
                    uint slotIndex;
                    if (entry.Length == 2 && uint.TryParse(entry[1], out slotIndex))
                    {
                        UiResourceCache.SlotIndexMap[new UniqueSlotIdentifier(entry[0])] = slotIndex;
                    }
                }
            }

            UiResourceCache.SlotIndexMap[_slotReference.slot] = _slotReference.index;

            List<string> output = new List<string>();
            foreach (KeyValuePair<UniqueSlotIdentifier, uint> pair in UiResourceCache.SlotIndexMap)
            {
                output.Add(pair.Key + ":" + pair.Value);
            }
            File.WriteAllLines(filePath, output.ToArray());
        }
        catch (Exception e)
        {
            _serviceBehaviour.exceptionThrown = e;
            if (_answer != null && _answer.failed != null)
            {
                _answer.failed(_serviceBehaviour);
            }
            return;
        }

        if (_answer != null && _answer.succeed != null)
        {
            _answer.succeed(_slotReference.index);
        }
    }
}
