/*
 * Mutable record tying a patient and a blob to applied and deleted flags. FittingAppliedOn is
 * DateTime.MinValue until set.
 */
namespace Component.Telecare.AsyncRemoteFitting.Models;

public class FittingMetaData
{
    public Guid PatientUuid { get; set; }
    public string BlobName { get; set; }
    public bool FittingApplied { get; set; }
    public bool FittingDeleted { get; set; }
    public DateTime FittingAppliedOn { get; set; }
}
