namespace Zalvofen.RenreTro.BusinessService.Utility.HPOM {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class IncidentAccessClient : System.ServiceModel.ClientBase<IncidentAccess>, IncidentAccess {
        public IncidentAccessClient() {
        }
        
        public IncidentAccessClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public IncidentAccessClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IncidentAccessClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IncidentAccessClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloseResponse IncidentAccess.Close(CloseRequest request) {
            return base.Channel.Close(request);
        }
        
        public void Close(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout) {
            CloseRequest inValue = new CloseRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            CloseResponse retVal = ((IncidentAccess)(this)).Close(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReopenResponse IncidentAccess.Reopen(ReopenRequest request) {
            return base.Channel.Reopen(request);
        }
        
        public void Reopen(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout) {
            ReopenRequest inValue = new ReopenRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            ReopenResponse retVal = ((IncidentAccess)(this)).Reopen(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetResponse IncidentAccess.Get(GetRequest request) {
            return base.Channel.Get(request);
        }
        
        public Incident Get(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout) {
            GetRequest inValue = new GetRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            GetResponse retVal = ((IncidentAccess)(this)).Get(inValue);
            return retVal.Incident;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PutResponse IncidentAccess.Put(PutRequest request) {
            return base.Channel.Put(request);
        }
        
        public void Put(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout, ref Incident Incident) {
            PutRequest inValue = new PutRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            inValue.Incident = Incident;
            PutResponse retVal = ((IncidentAccess)(this)).Put(inValue);
            Incident = retVal.Incident;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CreateResponse IncidentAccess.Create(CreateRequest request) {
            return base.Channel.Create(request);
        }
        
        public EndpointReferenceType Create(attributableURI ResourceURI, attributableDuration OperationTimeout, Incident Incident) {
            CreateRequest inValue = new CreateRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.OperationTimeout = OperationTimeout;
            inValue.Incident = Incident;
            CreateResponse retVal = ((IncidentAccess)(this)).Create(inValue);
            return retVal.ResourceCreated;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteResponse IncidentAccess.Delete(DeleteRequest request) {
            return base.Channel.Delete(request);
        }
        
        public void Delete(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout) {
            DeleteRequest inValue = new DeleteRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            DeleteResponse retVal = ((IncidentAccess)(this)).Delete(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EnumerateOpResponse IncidentAccess.EnumerateOp(EnumerateOpRequest request) {
            return base.Channel.EnumerateOp(request);
        }
        
        public EnumerateResponse EnumerateOp(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout, Enumerate Enumerate) {
            EnumerateOpRequest inValue = new EnumerateOpRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            inValue.Enumerate = Enumerate;
            EnumerateOpResponse retVal = ((IncidentAccess)(this)).EnumerateOp(inValue);
            return retVal.EnumerateResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PullOpResponse IncidentAccess.PullOp(PullOpRequest request) {
            return base.Channel.PullOp(request);
        }
        
        public PullResponse PullOp(attributableURI ResourceURI, attributableDuration OperationTimeout, Pull Pull) {
            PullOpRequest inValue = new PullOpRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.OperationTimeout = OperationTimeout;
            inValue.Pull = Pull;
            PullOpResponse retVal = ((IncidentAccess)(this)).PullOp(inValue);
            return retVal.PullResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReleaseOpResponse IncidentAccess.ReleaseOp(ReleaseOpRequest request) {
            return base.Channel.ReleaseOp(request);
        }
        
        public void ReleaseOp(attributableURI ResourceURI, attributableDuration OperationTimeout, Release Release) {
            ReleaseOpRequest inValue = new ReleaseOpRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.OperationTimeout = OperationTimeout;
            inValue.Release = Release;
            ReleaseOpResponse retVal = ((IncidentAccess)(this)).ReleaseOp(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SubscribeOpResponse IncidentAccess.SubscribeOp(SubscribeOpRequest request) {
            return base.Channel.SubscribeOp(request);
        }
        
        public SubscribeResponse SubscribeOp(attributableURI ResourceURI, attributableDuration OperationTimeout, Subscribe Subscribe) {
            SubscribeOpRequest inValue = new SubscribeOpRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.OperationTimeout = OperationTimeout;
            inValue.Subscribe = Subscribe;
            SubscribeOpResponse retVal = ((IncidentAccess)(this)).SubscribeOp(inValue);
            return retVal.SubscribeResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RenewOpResponse IncidentAccess.RenewOp(RenewOpRequest request) {
            return base.Channel.RenewOp(request);
        }
        
        public RenewResponse RenewOp(string Identifier, attributableURI ResourceURI, attributableDuration OperationTimeout, Renew Renew) {
            RenewOpRequest inValue = new RenewOpRequest();
            inValue.Identifier = Identifier;
            inValue.ResourceURI = ResourceURI;
            inValue.OperationTimeout = OperationTimeout;
            inValue.Renew = Renew;
            RenewOpResponse retVal = ((IncidentAccess)(this)).RenewOp(inValue);
            return retVal.RenewResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UnsubscribeOpResponse IncidentAccess.UnsubscribeOp(UnsubscribeOpRequest request) {
            return base.Channel.UnsubscribeOp(request);
        }
        
        public void UnsubscribeOp(string Identifier, attributableURI ResourceURI, attributableDuration OperationTimeout, Unsubscribe Unsubscribe) {
            UnsubscribeOpRequest inValue = new UnsubscribeOpRequest();
            inValue.Identifier = Identifier;
            inValue.ResourceURI = ResourceURI;
            inValue.OperationTimeout = OperationTimeout;
            inValue.Unsubscribe = Unsubscribe;
            UnsubscribeOpResponse retVal = ((IncidentAccess)(this)).UnsubscribeOp(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OwnManyResponse IncidentAccess.OwnMany(OwnManyRequest request) {
            return base.Channel.OwnMany(request);
        }
        
        public void OwnMany(attributableURI ResourceURI, attributableDuration OperationTimeout, string[] IncidentIDs) {
            OwnManyRequest inValue = new OwnManyRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.OperationTimeout = OperationTimeout;
            inValue.IncidentIDs = IncidentIDs;
            OwnManyResponse retVal = ((IncidentAccess)(this)).OwnMany(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DisownManyResponse IncidentAccess.DisownMany(DisownManyRequest request) {
            return base.Channel.DisownMany(request);
        }
        
        public void DisownMany(attributableURI ResourceURI, attributableDuration OperationTimeout, string[] IncidentIDs) {
            DisownManyRequest inValue = new DisownManyRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.OperationTimeout = OperationTimeout;
            inValue.IncidentIDs = IncidentIDs;
            DisownManyResponse retVal = ((IncidentAccess)(this)).DisownMany(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAnnotationsResponse IncidentAccess.GetAnnotations(GetAnnotationsRequest request) {
            return base.Channel.GetAnnotations(request);
        }
        
        public Annotation[] GetAnnotations(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout) {
            GetAnnotationsRequest inValue = new GetAnnotationsRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            GetAnnotationsResponse retVal = ((IncidentAccess)(this)).GetAnnotations(inValue);
            return retVal.Annotations;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddAnnotationResponse IncidentAccess.AddAnnotation(AddAnnotationRequest request) {
            return base.Channel.AddAnnotation(request);
        }
        
        public string AddAnnotation(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout, string AnnotationText) {
            AddAnnotationRequest inValue = new AddAnnotationRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            inValue.AnnotationText = AnnotationText;
            AddAnnotationResponse retVal = ((IncidentAccess)(this)).AddAnnotation(inValue);
            return retVal.AnnotationId;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateAnnotationResponse IncidentAccess.UpdateAnnotation(UpdateAnnotationRequest request) {
            return base.Channel.UpdateAnnotation(request);
        }
        
        public void UpdateAnnotation(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout, UpdateAnnotation UpdateAnnotation1) {
            UpdateAnnotationRequest inValue = new UpdateAnnotationRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            inValue.UpdateAnnotation = UpdateAnnotation1;
            UpdateAnnotationResponse retVal = ((IncidentAccess)(this)).UpdateAnnotation(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteAnnotationResponse IncidentAccess.DeleteAnnotation(DeleteAnnotationRequest request) {
            return base.Channel.DeleteAnnotation(request);
        }
        
        public void DeleteAnnotation(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout, string AnnotationId) {
            DeleteAnnotationRequest inValue = new DeleteAnnotationRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            inValue.AnnotationId = AnnotationId;
            DeleteAnnotationResponse retVal = ((IncidentAccess)(this)).DeleteAnnotation(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetCustomAttributeResponse IncidentAccess.SetCustomAttribute(SetCustomAttributeRequest request) {
            return base.Channel.SetCustomAttribute(request);
        }
        
        public void SetCustomAttribute(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout, CustomAttribute CustomAttribute) {
            SetCustomAttributeRequest inValue = new SetCustomAttributeRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            inValue.CustomAttribute = CustomAttribute;
            SetCustomAttributeResponse retVal = ((IncidentAccess)(this)).SetCustomAttribute(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteCustomAttributeResponse IncidentAccess.DeleteCustomAttribute(DeleteCustomAttributeRequest request) {
            return base.Channel.DeleteCustomAttribute(request);
        }
        
        public void DeleteCustomAttribute(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout, string CustomAttributeKey) {
            DeleteCustomAttributeRequest inValue = new DeleteCustomAttributeRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            inValue.CustomAttributeKey = CustomAttributeKey;
            DeleteCustomAttributeResponse retVal = ((IncidentAccess)(this)).DeleteCustomAttribute(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloseManyResponse IncidentAccess.CloseMany(CloseManyRequest request) {
            return base.Channel.CloseMany(request);
        }
        
        public void CloseMany(attributableURI ResourceURI, attributableDuration OperationTimeout, string[] IncidentIDs) {
            CloseManyRequest inValue = new CloseManyRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.OperationTimeout = OperationTimeout;
            inValue.IncidentIDs = IncidentIDs;
            CloseManyResponse retVal = ((IncidentAccess)(this)).CloseMany(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReopenManyResponse IncidentAccess.ReopenMany(ReopenManyRequest request) {
            return base.Channel.ReopenMany(request);
        }
        
        public void ReopenMany(attributableURI ResourceURI, attributableDuration OperationTimeout, string[] IncidentIDs) {
            ReopenManyRequest inValue = new ReopenManyRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.OperationTimeout = OperationTimeout;
            inValue.IncidentIDs = IncidentIDs;
            ReopenManyResponse retVal = ((IncidentAccess)(this)).ReopenMany(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        StartActionResponse IncidentAccess.StartAction(StartActionRequest request) {
            return base.Channel.StartAction(request);
        }
        
        public void StartAction(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout, ActionType ActionType) {
            StartActionRequest inValue = new StartActionRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            inValue.ActionType = ActionType;
            StartActionResponse retVal = ((IncidentAccess)(this)).StartAction(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        StopActionResponse IncidentAccess.StopAction(StopActionRequest request) {
            return base.Channel.StopAction(request);
        }
        
        public void StopAction(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout, ActionType ActionType) {
            StopActionRequest inValue = new StopActionRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            inValue.ActionType = ActionType;
            StopActionResponse retVal = ((IncidentAccess)(this)).StopAction(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetInstructionTextResponse IncidentAccess.GetInstructionText(GetInstructionTextRequest request) {
            return base.Channel.GetInstructionText(request);
        }
        
        public string GetInstructionText(attributableURI ResourceURI, SelectorSetType SelectorSet, attributableDuration OperationTimeout) {
            GetInstructionTextRequest inValue = new GetInstructionTextRequest();
            inValue.ResourceURI = ResourceURI;
            inValue.SelectorSet = SelectorSet;
            inValue.OperationTimeout = OperationTimeout;
            GetInstructionTextResponse retVal = ((IncidentAccess)(this)).GetInstructionText(inValue);
            return retVal.InstructionText;
        }
    }
}
