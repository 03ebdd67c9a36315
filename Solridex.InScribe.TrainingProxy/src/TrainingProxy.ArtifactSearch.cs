/*
 * Answers artifact searches against the client's patients, patient visits and patient orders, and
 * stubs the highlight-term members of IProxy with null results. Each filter method starts from one
 * entity set limited to parameters.Client, narrows it once for every search field that is set, and
 * reports through an out flag whether any such field was set. Each search method runs all three
 * filters, then narrows its own entity set by the other two, but only for the sets that were
 * actually filtered. It then joins the sets into ArtifactSearchRow lists.
 */
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.TrainingProxy.ArtifactSearch;
using Solridex.InScribe.TrainingProxy.Entities;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.TrainingProxy
{
    // Implementation of IProxy that mocks the responses from the Insribe specification and 
    // training endpoints.
    public partial class TrainingProxy : IProxy, IDisposable
    {
        #region IProxy
        /// <summary>
        /// Returns an already completed task whose result is null, without using the URL, session
        /// or token, so callers must accept a null container.
        /// </summary>
        Task<HighlightWordsContainer> IProxy.GetFilterMedicalTermsDocumentAsync(Uri retrieveMedicalTermsDocumentURL, ISessionToken session, CancellationToken cancellationToken)
        {
            return Task.FromResult<HighlightWordsContainer>(null);
        }

        /// <summary>
        /// Same null-result stub as the other highlight members, but declared public rather than as
        /// an explicit interface member, so it can also be called directly on TrainingProxy.
        /// </summary>
        public Task<FilterPHITermsContainer> PostFilterPHITermsAsync(Uri retrievePhiTermsURL, Solridex.ShadowSync.Model.InstaNoteHighlightTermsInfo reprocessJobInfo, ISessionToken session, CancellationToken cancellationToken)
        {
            return Task.FromResult<FilterPHITermsContainer>(null);
        }

        /// <summary>
        /// Completed task with a null result, so no PHI terms document is ever produced here.
        /// </summary>
        Task<HighlightWordsContainer> IProxy.GetFilterPHITermsDocumentAsync(Uri retrievePhiTermsDocumentURL, ISessionToken session, CancellationToken cancellationToken)
        {
            return Task.FromResult<HighlightWordsContainer>(null);
        }

        #endregion

        /// <summary>
        /// Each set search field adds one more FilterResults predicate, so all given conditions
        /// must hold together. areFiltered turns true as soon as any patient field is set, even if
        /// that field matches every patient. The search methods use that flag to decide whether
        /// this set should restrict the others.
        /// </summary>
        private IEnumerable<ClientPatient> FilterArtifactPatients(ArtifactSearchParameters parameters, out bool areFiltered)
        {
            areFiltered = false;
            // Get all the client patients
            IEnumerable<ClientPatient> results = GetPatients(i => i.Client == parameters.Client);

            // Filter the data 
            // Patient
            if (parameters.PatientID != null)
            {
                areFiltered = true;
                // Both sides are trimmed and compared ignoring case under the current culture, so
                // " ab12 " matches "AB12"; patients with a null Code never match.
                results = results.FilterResults(p => p.Code != null && string.Equals(p.Code.Trim(), parameters.PatientID.Trim(), StringComparison.CurrentCultureIgnoreCase));
            }
            if (parameters.LastName != null)
            {
                areFiltered = true;
                // Last and first names use StartsWith wildcard filters, while the full name below
                // uses Contains, so a full-name fragment may match anywhere in the name.
                var lastNameFilter = FilterFactory.CreateWildCardFilter<ClientPatient>(i => i.LastName, parameters.LastName, WildCardFilterMatchType.StartsWith);
                results = results.FilterResults(lastNameFilter);
            }
            if (parameters.FirstName != null)
            {
                areFiltered = true;
                var firstNameFilter = FilterFactory.CreateWildCardFilter<ClientPatient>(i => i.FirstName, parameters.FirstName, WildCardFilterMatchType.StartsWith);
                results = results.FilterResults(firstNameFilter);
            }
            if (parameters.Fullname != null)
            {
                areFiltered = true;
                var fullnameFilter = FilterFactory.CreateWildCardFilter<ClientPatient>(i => i.FullName, parameters.Fullname, WildCardFilterMatchType.Contains);
                results = results.FilterResults(fullnameFilter);
            }
            if (parameters.Birthdate != null)
            {
                areFiltered = true;
                // Only the date parts are compared, so a stored time of day does not prevent a
                // match; patients without a birthdate are excluded.
                results = results.FilterResults(p => p.Birthdate != null && p.Birthdate.Value.Date == parameters.Birthdate.Value.Date);
            }
            if (parameters.Age.HasValue)
            {
                areFiltered = true;
                // Today is read once, so every patient is measured against the same local date.
                var now = DateTime.Today;
                // A patient has the given age from the birthday that reaches that age up to the
                // day before the next one. For example, with Age 30 a patient matches from their
                // 30th birthday through the day before their 31st.
                results = results.FilterResults(p => p.Birthdate != null && now >= p.Birthdate.Value.AddYears(parameters.Age.Value) && now < p.Birthdate.Value.AddYears(parameters.Age.Value + 1));
            }
            if (parameters.Gender != null)
            {
                areFiltered = true;
                results = results.FilterResults(p => p.Gender != null && string.Equals(p.Gender.Trim(), parameters.Gender.Trim(), StringComparison.CurrentCultureIgnoreCase));
            }
            if (parameters.PatientOrderNumber != null)
            {
                areFiltered = true;
                // Order number, gender and patient code use the same trimmed, case-insensitive
                // equality; a null field on the patient excludes it.
                results = results.FilterResults(p => p.OrderNumber != null && string.Equals(p.OrderNumber.Trim(), parameters.PatientOrderNumber.Trim(), StringComparison.CurrentCultureIgnoreCase));
            }
            if (parameters.PatientAppointmentDate != null)
            {
                areFiltered = true;
                results = results.FilterResults(p => p.AppointmentDate != null && p.AppointmentDate.Value.Date == parameters.PatientAppointmentDate.Value.Date);
            }
            if (parameters.PatientAdmissionDate != null)
            {
                areFiltered = true;
                results = results.FilterResults(p => p.AdmitDate != null && p.AdmitDate.Value.Date == parameters.PatientAdmissionDate.Value.Date);
            }
            return results;
        }

        /// <summary>
        /// Applies the same pattern to the client's patient visits, using the visit-level search
        /// fields, and reports through areFiltered whether any were set.
        /// </summary>
        private IEnumerable<ClientPatientVisit> FilterArtifactAppointments(ArtifactSearchParameters parameters, out bool areFiltered)
        {
            areFiltered = false;
            // Get all the client patient visit
            IEnumerable<ClientPatientVisit> results = GetPatientVisits(i => i.Client == parameters.Client);

            // Client Patient Visit
            if (parameters.AppointmentAppointmentDate != null)
            {
                areFiltered = true;
                results = results.FilterResults(a => a.AppointmentDate != null && a.AppointmentDate.Value.Date == parameters.AppointmentAppointmentDate.Value.Date);
            }
            if (parameters.AppointmentAccountNumber != null)
            {
                areFiltered = true;
                results = results.FilterResults(a => a.AccountNumber != null && string.Equals(a.AccountNumber.Trim(), parameters.AppointmentAccountNumber.Trim(), StringComparison.CurrentCultureIgnoreCase));
            }
            if (parameters.AppointmentAdmissionDate != null)
            {
                areFiltered = true;
                results = results.FilterResults(a => a.AdmitDate != null && a.AdmitDate.Value.Date == parameters.AppointmentAdmissionDate.Value.Date);
            }
            if (parameters.AppointmentOrderNumber != null)
            {
                areFiltered = true;
                results = results.FilterResults(a => a.OrderNumber != null && string.Equals(a.OrderNumber.Trim(), parameters.AppointmentOrderNumber.Trim(), StringComparison.CurrentCultureIgnoreCase));
            }
            if (parameters.SchedulingResourceUser != null)
            {
                areFiltered = true;
                // A visit matches when its SchedulingResourceUsers list has an entry equal to the
                // requested user; visits with no list are dropped.
                results = results.FilterResults(a => a.SchedulingResourceUsers != null && a.SchedulingResourceUsers.Any(i => i == parameters.SchedulingResourceUser));
            }

            return results;
        }

        /// <summary>
        /// Applies the same pattern to the client's patient orders, using the order-level search
        /// fields.
        /// </summary>
        private IEnumerable<ClientPatientOrder> FilterArtifactOrderResults(ArtifactSearchParameters parameters, out bool areFiltered)
        {
            areFiltered = false;
            // Get all the client patient orders
            IEnumerable<ClientPatientOrder> results = GetPatientOrders(i => i.Client == parameters.Client);
            // Client Patient Order
            if (parameters.OrderOrderNumber != null)
            {
                areFiltered = true;
                results = results.FilterResults(o => o.OrderNumber != null && string.Equals(o.OrderNumber.Trim(), parameters.OrderOrderNumber.Trim(), StringComparison.CurrentCultureIgnoreCase));
            }
            if (parameters.OrderAccessionNumber != null)
            {
                areFiltered = true;
                results = results.FilterResults(o => o.AccessionNumber != null && string.Equals(o.AccessionNumber.Trim(), parameters.OrderAccessionNumber.Trim(), StringComparison.CurrentCultureIgnoreCase));
            }
            if (parameters.OrderDateObserved != null)
            {
                areFiltered = true;
                results = results.FilterResults(o => o.DateObserved != null && o.DateObserved.Value.Date == parameters.OrderDateObserved.Value.Date);
            }
            return results;
        }

        /// <summary>
        /// Produces one row per patient with only Patient set. The visit and order sets narrow
        /// patients only when they were filtered. Without those checks, unfiltered visits and
        /// orders would still require each patient to own at least one visit and one order, which
        /// would wrongly drop patients who have none.
        /// </summary>
        private List<ArtifactSearchRow> SearchPatientArtifacts(ArtifactSearchParameters parameters)
        {
            bool filteredPatients;
            bool filteredAppointments;
            bool filteredOrders;

            var patientResults = FilterArtifactPatients(parameters, out filteredPatients);

            var appointmentResults = FilterArtifactAppointments(parameters, out filteredAppointments);

            var orderResults = FilterArtifactOrderResults(parameters, out filteredOrders);

            if (filteredAppointments)
            {
                // A patient stays if any remaining visit references its Id. The order check below
                // is separate, so the matching visit and the matching order need not be related to
                // each other.
                patientResults = patientResults.FilterResults(p => appointmentResults.Any(a => a.Patient == p.Id));
            }

            if (filteredOrders)
            {
                patientResults = patientResults.FilterResults(p => orderResults.Any(o => o.Patient == p.Id));
            }

            var results1 =
                from p in patientResults
                select new ArtifactSearchRow
                {
                    Patient = p
                };

            return results1.ToList();
        }

        /// <summary>
        /// Produces one row per visit, paired with its patient. Patient and order filters restrict
        /// visits only when they were applied.
        /// </summary>
        private List<ArtifactSearchRow> SearchPatientVisitArtifacts(ArtifactSearchParameters parameters)
        {
            bool filteredPatients;
            bool filteredAppointments;
            bool filteredOrders;

            var patientResults = FilterArtifactPatients(parameters, out filteredPatients);

            var appointmentResults = FilterArtifactAppointments(parameters, out filteredAppointments);

            var orderResults = FilterArtifactOrderResults(parameters, out filteredOrders);

            if (filteredPatients)
            {
                appointmentResults = appointmentResults.FilterResults(a => patientResults.Any(p => p.Id == a.Patient));
            }

            if (filteredOrders)
            {
                // Orders are linked to visits through the patient here, not through the order's
                // Appointment. A visit therefore passes if its patient has any matching order.
                appointmentResults = appointmentResults.FilterResults(a => orderResults.Any(o => o.Patient == a.Patient));
            }

            // This inner join drops any visit whose patient is not in patientResults. It also
            // supplies the Patient object for each row.
            var results2 =
                from pa in appointmentResults
                join p in patientResults on pa.Patient equals p.Id
                select new ArtifactSearchRow
                {
                    Patient = p,
                    PatientVisit = pa,
                };

            return results2.ToList();
        }

        /// <summary>
        /// Produces one row per order, with its patient and, when one is found, its visit. Patient
        /// and visit filters restrict orders only when they were applied.
        /// </summary>
        private List<ArtifactSearchRow> SearchPatientOrderArtifacts(ArtifactSearchParameters parameters)
        {
            bool filteredPatients;
            bool filteredAppointments;
            bool filteredOrders;

            var patientResults = FilterArtifactPatients(parameters, out filteredPatients);

            var appointmentResults = FilterArtifactAppointments(parameters, out filteredAppointments);

            var orderResults = FilterArtifactOrderResults(parameters, out filteredOrders);

            if (filteredPatients)
            {
                orderResults = orderResults.FilterResults(o => patientResults.Any(p => p.Id == o.Patient));
            }

            if (filteredAppointments)
            {
                // Unlike the visit search, orders are tied to visits through o.Appointment
                // matching the visit Id, so a different visit of the same patient does not satisfy
                // the filter.
                orderResults = orderResults.FilterResults(o => appointmentResults.Any(a => a.Id == o.Appointment));
            }

            // The patient join is inner, so orders whose patient is not among the results are
            // dropped. The visit join is a left join through DefaultIfEmpty, which yields a null
            // PatientVisit when no visit's Id equals the order's Appointment. When visits were
            // filtered, such orders were already removed above, so null visits can only remain
            // when no visit fields were set.
            var results3 =
                from po in orderResults
                join p in patientResults on po.Patient equals p.Id
                join pa in appointmentResults on po.Appointment equals pa.Id into visits
                from visit in visits.DefaultIfEmpty()
                select new ArtifactSearchRow
                {
                    Patient = p,
                    PatientOrder = po,
                    PatientVisit = visit,
                };
            // ToList runs the query once and returns a materialized list to the caller.
            return results3.ToList();
        }

    }
}
