/*
 * Clears a job's choice-backed value when it is not one of the field's configured choices. It
 * covers the same six patient-visit properties that get a combo box elsewhere: OrderNumber and
 * UserField1 to UserField5. The Job passed to the constructor is written to directly. Every
 * overload returns true, so the result signals nothing; the effect is only the cleared property.
 */
using System;
using Solridex.InScribe.Subsystems.Job;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    public class ChoiceValidationFieldVisitor : IFieldVisitor<Boolean, DemographicControl>
    {
        /// <summary>
        /// The job that this visitor reads and modifies; it is set once in the constructor.
        /// </summary>
        Job job;

        public ChoiceValidationFieldVisitor(Job job)
        {
            this.job = job;
        }

        /// <summary>
        /// Non-visit field kinds have no choice list to check, so the job is left untouched.
        /// </summary>
        public Boolean Visit(OrderField field, DemographicControl state)
        {
            return true;
        }

        public Boolean Visit(UnknownField field, DemographicControl state)
        {
            return true;
        }

        public Boolean Visit(HeaderField field, DemographicControl state)
        {
            return true;
        }

        public Boolean Visit(PatientVisitField field, DemographicControl state)
        {
            switch (field.Property)
            {
                // Example: with Choices { "A", "B" }, an OrderNumber of "C" is set to null, while
                // "A" is kept. The same test is repeated for each user field below.
                case PatientVisitFieldProperty.OrderNumber:
                    if (!state.Choices.Contains(job.OrderNumber))
                    {
                        job.OrderNumber = null;
                    }
                    break;
                case PatientVisitFieldProperty.UserField1:
                    if (!state.Choices.Contains(job.UserField1))
                    {
                        job.UserField1 = null;
                    }
                    break;
                case PatientVisitFieldProperty.UserField2:
                    if (!state.Choices.Contains(job.UserField2))
                    {
                        job.UserField2 = null;
                    }
                    break;
                case PatientVisitFieldProperty.UserField3:
                    if (!state.Choices.Contains(job.UserField3))
                    {
                        job.UserField3 = null;
                    }
                    break;
                case PatientVisitFieldProperty.UserField4:
                    if (!state.Choices.Contains(job.UserField4))
                    {
                        job.UserField4 = null;
                    }
                    break;
                case PatientVisitFieldProperty.UserField5:
                    if (!state.Choices.Contains(job.UserField5))
                    {
                        job.UserField5 = null;
                    }
                    break;
            }
            // The result is true whether or not a value was cleared, and also for properties not
            // listed in the switch.
            return true;
        }

        public Boolean Visit(PatientField field, DemographicControl state)
        {
            return true;
        }
    }
}
