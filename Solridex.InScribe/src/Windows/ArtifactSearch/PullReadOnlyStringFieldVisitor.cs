/*
 * Turns a job's patient details into display strings for patient fields, so a search window can
 * show them as read-only text. Only patient fields get a value; every other field kind returns
 * null. Dates use the current culture's short date pattern "d", and the appointment time uses its
 * short time format.
 */
using System;
using Solridex.InScribe.Subsystems.Job;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.ArtifactSearch;

public class PullReadOnlyStringFieldVisitor : IFieldVisitor<string>
{
    private readonly Job job;

    public PullReadOnlyStringFieldVisitor(Job job)
    {
        this.job = job;
    }

    public string Visit(PatientField field)
    {
        // A job with no patient gives null for every patient property instead of throwing.
        if(job.Patient == null)
        {
            return null;
        }

        switch(field.Property)
        {
            case PatientFieldProperty.Id:
                return job.Patient.Code;
            case PatientFieldProperty.FirstName:
                return job.Patient.FirstName;
            case PatientFieldProperty.LastName:
                return job.Patient.LastName;
            case PatientFieldProperty.FullName:
                return job.Patient.FullName;
            case PatientFieldProperty.Gender:
                return job.Patient.Gender;
            case PatientFieldProperty.Birthdate:
                return DateToString(job.Patient.Birthdate);
            case PatientFieldProperty.AppointmentDate:
                return DateToString(job.Patient.AppointmentDate);
            // This reads the same AppointmentDate value as the case above and formats only its
            // time part, so one stored value feeds two fields.
            case PatientFieldProperty.AppointmentTime:
                return TimeToString(job.Patient.AppointmentDate);
            // Any property not listed above gets null.
            default:
                return null;
        }
    }

    /// <summary>
    /// Header, visit, order and unknown fields hold no job-backed value here, so they all yield
    /// null.
    /// </summary>
    public string Visit(HeaderField field)
    {
        return null;
    }

    public string Visit(PatientVisitField field)
    {
        return null;
    }

    public string Visit(OrderField field)
    {
        return null;
    }

    public string Visit(UnknownField field)
    {
        return null;
    }

    /// <summary>
    /// A missing date stays null rather than becoming empty text.
    /// </summary>
    private string DateToString(DateTime? date)
    {
        if(date.HasValue)
        {
            return date.Value.ToString("d");
        }

        return null;
    }

    private string TimeToString(DateTime? date)
    {
        if(date.HasValue)
        {
            return date.Value.ToShortTimeString();
        }

        return null;
    }
}
