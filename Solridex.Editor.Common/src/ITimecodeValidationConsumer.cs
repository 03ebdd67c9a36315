/*
 * Receives the results of a time code validation run: one call per error, a separate call for
 * overlap errors that names both sections, and FinishScan. Each error call carries the producer
 * the consumer uses to go on or stop.
 */
using Solridex.Editor.Common.Fields;

namespace Solridex.Editor.Common;

public interface ITimecodeValidationConsumer
{
    void ShowTimeCodeValidationError(ITimecodeValidationProducer timecodeValidationProducer, TimeCodeValidationStatus timeCodeValidationStatus, string sectionName);

    void ShowSectionOverlapValidationError(ITimecodeValidationProducer timecodeValidationProducer, TimeCodeValidationStatus timeCodeValidationStatus, string sectionName, string overlappedSectionName);

    void FinishScan();
}
