/*
 * Maps incoming service-proxy containers onto database entity objects for this part of
 * DatabaseSubsystem. The single-item overloads either build a fresh result object (patient visits
 * and orders) or fetch the entity for the container's Id through GetEntity and overwrite its
 * fields from the container's Content model. Most fields are copied with ?? so that a null
 * incoming value keeps what the target already holds. The list overloads wrap a start/stop trace
 * pair around a loop that calls the matching single-item Update for each element and gather the
 * results into a new list. None of these methods saves anything itself; each returns the updated
 * objects to its caller.
 */
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.ShadowSync.Model;
using Client = Solridex.InScribe.Subsystems.Database.Entities.Client;
using ClientUser = Solridex.InScribe.Subsystems.Database.Entities.ClientUser;
using TranscriptionTag = Solridex.InScribe.Subsystems.Database.Entities.TranscriptionTag;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;


namespace Solridex.InScribe.Subsystems.Database
{
    public partial class DatabaseSubsystem
    {
        /// <summary>
        /// Builds a new ClientPatientVisit instead of fetching one through GetEntity, so no entity
        /// set is consulted and the caller gets an object that carries only container.Id plus the
        /// copied fields.
        /// </summary>
        public ClientPatientVisit Update(PatientVisitContainer container)
        {
            ClientPatientVisit toReturn = new ClientPatientVisit();
            toReturn.Id = container.Id;
            PatientVisit c = container.Content;
            // Each ?? here falls back to what a freshly constructed ClientPatientVisit already
            // holds, not to any stored record. For example, c.Bed = "4B" gives Bed "4B", while
            // c.Bed = null leaves Bed at its constructor value.
            toReturn.AppointmentDate = c.AppointmentDate ?? toReturn.AppointmentDate;
            toReturn.Description = c.Description ?? toReturn.Description;
            // AssociatesURL is read from the container itself, not from the Content model like the
            // other fields.
            toReturn.AssociatesURL = container.AssociatesURL ?? toReturn.AssociatesURL;
            toReturn.UserField1 = c.UserField1 ?? toReturn.UserField1;
            toReturn.UserField2 = c.UserField2 ?? toReturn.UserField2;
            toReturn.UserField3 = c.UserField3 ?? toReturn.UserField3;
            toReturn.UserField4 = c.UserField4 ?? toReturn.UserField4;
            toReturn.UserField5 = c.UserField5 ?? toReturn.UserField5;
            toReturn.OrderNumber = c.OrderNumber ?? toReturn.OrderNumber;
            toReturn.AccountNumber = c.AccountNumber ?? toReturn.AccountNumber;
            toReturn.AdmitDate = c.AdmitDate ?? toReturn.AdmitDate;
            toReturn.DischargeDate = c.DischargeDate ?? toReturn.DischargeDate;
            toReturn.AdmittingPhysician = c.AdmittingPhysician ?? toReturn.AdmittingPhysician;
            toReturn.AttendingPhysician = c.AttendingPhysician ?? toReturn.AttendingPhysician;
            toReturn.ConsultingPhysician = c.ConsultingPhysician ?? toReturn.ConsultingPhysician;
            toReturn.ReferringPhysician = c.ReferringPhysician ?? toReturn.ReferringPhysician;
            toReturn.PrimaryCarePhysician = c.PrimaryCarePhysician ?? toReturn.PrimaryCarePhysician;
            toReturn.Bed = c.Bed ?? toReturn.Bed;
            toReturn.Floor = c.Floor ?? toReturn.Floor;
            toReturn.Facility = c.Facility ?? toReturn.Facility;
            toReturn.Room = c.Room ?? toReturn.Room;
            toReturn.PatientClass = c.PatientClass ?? toReturn.PatientClass;
            toReturn.PatientType = c.PatientType ?? toReturn.PatientType;
            toReturn.PatientLocation = c.PatientLocation ?? toReturn.PatientLocation;
            // The status ID and client code follow the same ?? rule, so a null in the model never
            // overrides the default of the new object.
            toReturn.AppointmentStatusID = c.AppointmentStatusID ?? toReturn.AppointmentStatusID;
            toReturn.AppointmentClientCode = c.AppointmentClientCode ?? toReturn.AppointmentClientCode;
            toReturn.Type = c.Type ?? toReturn.Type;
            toReturn.Location = c.Location ?? toReturn.Location;
            // Patient is the last field mapped; an Update that needs more visit fields must add
            // them to this list, because nothing else copies from Content.
            toReturn.Patient = c.Patient ?? toReturn.Patient;

            return toReturn;
        }

        /// <summary>
        /// Follows the same pattern as the patient-visit overload: it creates a fresh
        /// ClientPatientOrder rather than loading one, and it sets Id from the container.
        /// </summary>
        public ClientPatientOrder Update(PatientOrderContainer container)
        {
            ClientPatientOrder toReturn = new ClientPatientOrder();
            toReturn.Id = container.Id;
            PatientOrder c = container.Content;
            // A null model value here keeps the new object's constructor default, since toReturn
            // has no stored data to fall back to.
            toReturn.AccountNumber = c.AccountNumber ?? toReturn.AccountNumber;
            toReturn.AccessionNumber = c.AccessionNumber ?? toReturn.AccessionNumber;
            toReturn.DateObserved = c.DateObserved ?? toReturn.DateObserved;
            toReturn.DateRequested = c.DateRequested ?? toReturn.DateRequested;
            // Patient and Appointment are taken from the model as they arrive, under the same null
            // rule as the scalar fields.
            toReturn.Patient = c.Patient ?? toReturn.Patient;
            toReturn.Appointment = c.Appointment ?? toReturn.Appointment;
            toReturn.Description = c.Description ?? toReturn.Description;
            toReturn.ItemCode = c.ItemCode ?? toReturn.ItemCode;
            toReturn.Notes = c.Notes ?? toReturn.Notes;
            toReturn.OrderNumber = c.OrderNumber ?? toReturn.OrderNumber;
            toReturn.UserField1 = c.UserField1 ?? toReturn.UserField2;
            toReturn.UserField2 = c.UserField2 ?? toReturn.UserField2;
            toReturn.UserField3 = c.UserField3 ?? toReturn.UserField3;
            toReturn.UserField4 = c.UserField4 ?? toReturn.UserField4;
            toReturn.UserField5 = c.UserField5 ?? toReturn.UserField5;
            toReturn.OrderStatusCode = c.OrderStatusCode ?? toReturn.OrderStatusCode;
            toReturn.OrderingPhysician = c.OrderingPhysician ?? toReturn.OrderingPhysician;

            return toReturn;
        }

        /// <summary>
        /// Unlike the visit and order overloads, this updates an existing group entity that
        /// GetEntity fetches from entitiesClientDocumentTypeGroup by container.Id. The same object
        /// is returned after its name and memberships change.
        /// </summary>
        public ClientDocumentTypeGroup Update(DocumentTypeGroupContainer container)
        {
            DocumentTypeGroup model = container.Content;
            ClientDocumentTypeGroup entity = GetEntity<ClientDocumentTypeGroup>(container.Id, entitiesClientDocumentTypeGroup);

            // A null Name in the model keeps the entity's current name.
            entity.Name = model.Name ?? entity.Name;
            // A null DocumentTypes collection leaves the group's document-type links alone. A
            // non-null collection, even an empty one, is handed to the setter.
            if (model.DocumentTypes != null)
            {
                // Select is deferred, so the stub ClientDocumentType objects are created only
                // while the setter enumerates them. Each stub carries just an Id; for example,
                // DocumentTypes {3, 7} yields two stubs with Id 3 and Id 7 and no other fields
                // set.
                SetClientDocumentTypesForClientDocumentTypeGroup(entity, model.DocumentTypes.Select(i => new ClientDocumentType() { Id = i }));
            }
            // Users follows the same rule: null skips the call entirely, and any other collection
            // replaces the group's user links through the setter.
            if (model.Users != null)
            {
                // The ClientUser stubs likewise hold only the Id from the model, built lazily as
                // the setter iterates.
                SetClientUsersForClientDocumentTypeGroup(entity, model.Users.Select(i => new ClientUser() { Id = i }));
            }
            return entity;
        }

        /// <summary>
        /// Updates the company support entity that GetEntity returns for container.Id from
        /// entitiesCompanySupportInformation.
        /// </summary>
        public Entities.CompanySupportInformation Update(CompanySupportInformationContainer container)
        {
            Solridex.ShadowSync.Model.CompanySupportInformation model = container.Content;
            Entities.CompanySupportInformation entity = GetEntity<Entities.CompanySupportInformation>(container.Id, entitiesCompanySupportInformation);

            entity.LicenseDescription = model.LicenseDescription ?? entity.LicenseDescription;
            entity.SystemName = model.SystemName ?? entity.SystemName;
            // The support-notes URL comes from the container rather than the model and keeps the
            // stored value when null.
            entity.InScribeSupportNotesURL = container.InScribeSupportNotesURL ?? entity.InScribeSupportNotesURL;
            // Unlike the fields above, HelpDeskPhone is assigned without ??, so a null phone in
            // the model replaces the stored value.
            entity.HelpDeskPhone = model.HelpDeskPhone;
            return entity;
        }

        /// <summary>
        /// Both the entity type and the container type are named HeaderConfigurationContainer, so
        /// the Entities and ServiceProxy.Containers prefixes are what tell the two apart.
        /// </summary>
        public Entities.HeaderConfigurationContainer Update(ServiceProxy.Containers.HeaderConfigurationContainer container)
        {
            var model = container.Content;
            var entity = GetEntity<Entities.HeaderConfigurationContainer>(container.Id, entitiesHeaderConfigurationContainer);
            // The whole model object replaces entity.Model with no null check, so a null Content
            // clears it. Only ConfigurationURL below keeps its old value on null.
            entity.Model = model;
            entity.ConfigurationURL = container.ConfigurationURL ?? entity.ConfigurationURL;
            return entity;
        }

        /// <summary>
        /// Every list overload below follows this shape. It traces Start with a label, calls the
        /// single-item Update overload for the element's container type on each item in order, and
        /// collects the results in a List. It then returns that list, fully built before the method
        /// exits rather than produced lazily.
        /// </summary>
        public IEnumerable<ClientDocumentType> Update(IEnumerable<DocumentTypeContainer> documentTypes)
        {
            // The Start event is paired with the Stop in finally, so the trace shows where each
            // list update begins and ends.
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update Document Type List");
            try {
                var toReturn = new List<ClientDocumentType>();
                // An empty sequence returns an empty list, though Start and Stop are still traced.
                // A null sequence throws at the foreach and the list is lost, but finally still
                // emits Stop.
                foreach (var documentType in documentTypes)
                {
                    toReturn.Add(Update(documentType));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop as above, delegating each ClientContainer to the single-item client
        /// Update.
        /// </summary>
        public IEnumerable<Client> Update(IEnumerable<ClientContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update Client List");
            try {
                var toReturn = new List<Client>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop, delegating each LocationContainer.
        /// </summary>
        public IEnumerable<ClientLocation> Update(IEnumerable<LocationContainer> locations)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update Location List");
            try {
                var toReturn = new List<ClientLocation>();
                foreach (var location in locations)
                {
                    toReturn.Add(Update(location));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Same traced loop for client users; the ClientUser alias at the top makes the return type
        /// the database entity, not the model type.
        /// </summary>
        public IEnumerable<ClientUser> Update(IEnumerable<ClientUserContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update Client User List");
            try {
                var toReturn = new List<ClientUser>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop for patient letters.
        /// </summary>
        public IEnumerable<ClientPatientLetter> Update(IEnumerable<PatientLetterContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update Patient Letter List");
            try {
                var toReturn = new List<ClientPatientLetter>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop; TranscriptionTag resolves to the entity type through the alias at the
        /// top of the file.
        /// </summary>
        public IEnumerable<TranscriptionTag> Update(IEnumerable<TranscriptionTagContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update Transcription Tag List");
            try {
                var toReturn = new List<TranscriptionTag>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop for associate types.
        /// </summary>
        public IEnumerable<ClientAssociateType> Update(IEnumerable<AssociateTypeContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update AssociateType List");
            try {
                var toReturn = new List<ClientAssociateType>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop for dictation templates; the trace label text is passed through as
        /// written.
        /// </summary>
        public IEnumerable<ClientUserDictationTemplate> Update(IEnumerable<DictationTemplateInfoContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update Dictaiton Template List");
            try {
                var toReturn = new List<ClientUserDictationTemplate>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop for document templates.
        /// </summary>
        public IEnumerable<ClientUserDocumentTemplate> Update(IEnumerable<DocumentTemplateInfoContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update Document Template List");
            try {
                var toReturn = new List<ClientUserDocumentTemplate>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop, mapping QA program containers to CompanyQAProgram entities.
        /// </summary>
        public IEnumerable<CompanyQAProgram> Update(IEnumerable<QAProgramContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update QAProgram List");
            try {
                var toReturn = new List<CompanyQAProgram>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop for QA categories.
        /// </summary>
        public IEnumerable<CompanyQACategory> Update(IEnumerable<QACategoryContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update QACategory List");
            try {
                var toReturn = new List<CompanyQACategory>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop for QA ratings.
        /// </summary>
        public IEnumerable<CompanyQARating> Update(IEnumerable<QARatingContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update QARating List");
            try {

                var toReturn = new List<CompanyQARating>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop for document-type locations.
        /// </summary>
        public IEnumerable<ClientDocumentTypeLocation> Update(IEnumerable<DocumentTypeLocationContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update DocumentTypeLocation List");
            try {
                var toReturn = new List<ClientDocumentTypeLocation>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Same traced loop for document-type programs.
        /// </summary>
        public IEnumerable<ClientDocumentTypeProgram> Update(IEnumerable<DocumentTypeProgramContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update DocumentTypeProgram List");
            try {
                var toReturn = new List<ClientDocumentTypeProgram>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }


        /// <summary>
        /// Same traced loop for problem-list categories.
        /// </summary>
        public IEnumerable<ClientProblemListCategory> Update(IEnumerable<ClientProblemListCategoryContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update ClientProblemListCategory List");
            try {
                var toReturn = new List<ClientProblemListCategory>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop for associates; its trace label omits the word List used by the others.
        /// </summary>
        public IEnumerable<ClientAssociate> Update(IEnumerable<AssociateContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update Associates");
            try {
                var toReturn = new List<ClientAssociate>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Same traced loop, each element going through the group overload above. Each group's
        /// document-type and user links are reset only when the model supplies those collections.
        /// </summary>
        public IEnumerable<ClientDocumentTypeGroup> Update(IEnumerable<DocumentTypeGroupContainer> items)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "Update Document Type Group List");
            try {
                var toReturn = new List<ClientDocumentTypeGroup>();
                foreach (var item in items)
                {
                    toReturn.Add(Update(item));
                }

                return toReturn;
            } finally {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        /// <summary>
        /// Fetches the address configuration entity for container.Id and copies all eight label
        /// fields straight from the model.
        /// </summary>
        public ClientAddressConfiguration Update(ClientAddressConfigurationContainer container)
        {
            AddressConfiguration model = container.Content;
            ClientAddressConfiguration entity = GetEntity<ClientAddressConfiguration>(container.Id, entitiesClientAddressConfiguration);
            // No ?? is used here, so every label is overwritten. A null label in the model becomes
            // null on the entity instead of keeping the stored text.
            entity.Address1Label = model.Address1Label;
            entity.Address2Label = model.Address2Label;
            entity.Address3Label = model.Address3Label;
            entity.CityLabel = model.CityLabel;
            entity.StateLabel = model.StateLabel;
            entity.ZipLabel = model.ZipLabel;
            entity.CompanyLabel = model.CompanyLabel;
            entity.CountryLabel = model.CountryLabel;
            return entity;
        }
    }
}
