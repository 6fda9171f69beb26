namespace EWS.EWS {
    using System.Xml.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    public enum ResponseCodeType {
        NoError,
        ErrorAccessDenied,
        ErrorAccountDisabled,
        ErrorAddDelegatesFailed,
        ErrorAddressSpaceNotFound,
        ErrorADOperation,
        ErrorADSessionFilter,
        ErrorADUnavailable,
        ErrorAutoDiscoverFailed,
        ErrorAffectedTaskOccurrencesRequired,
        ErrorAttachmentSizeLimitExceeded,
        ErrorAvailabilityConfigNotFound,
        ErrorBatchProcessingStopped,
        ErrorCalendarCannotMoveOrCopyOccurrence,
        ErrorCalendarCannotUpdateDeletedItem,
        ErrorCalendarCannotUseIdForOccurrenceId,
        ErrorCalendarCannotUseIdForRecurringMasterId,
        ErrorCalendarDurationIsTooLong,
        ErrorCalendarEndDateIsEarlierThanStartDate,
        ErrorCalendarFolderIsInvalidForCalendarView,
        ErrorCalendarInvalidAttributeValue,
        ErrorCalendarInvalidDayForTimeChangePattern,
        ErrorCalendarInvalidDayForWeeklyRecurrence,
        ErrorCalendarInvalidPropertyState,
        ErrorCalendarInvalidPropertyValue,
        ErrorCalendarInvalidRecurrence,
        ErrorCalendarInvalidTimeZone,
        ErrorCalendarIsDelegatedForAccept,
        ErrorCalendarIsDelegatedForDecline,
        ErrorCalendarIsDelegatedForRemove,
        ErrorCalendarIsDelegatedForTentative,
        ErrorCalendarIsNotOrganizer,
        ErrorCalendarIsOrganizerForAccept,
        ErrorCalendarIsOrganizerForDecline,
        ErrorCalendarIsOrganizerForRemove,
        ErrorCalendarIsOrganizerForTentative,
        ErrorCalendarOccurrenceIndexIsOutOfRecurrenceRange,
        ErrorCalendarOccurrenceIsDeletedFromRecurrence,
        ErrorCalendarOutOfRange,
        ErrorCalendarMeetingRequestIsOutOfDate,
        ErrorCalendarViewRangeTooBig,
        ErrorCannotCreateCalendarItemInNonCalendarFolder,
        ErrorCannotCreateContactInNonContactFolder,
        ErrorCannotCreatePostItemInNonMailFolder,
        ErrorCannotCreateTaskInNonTaskFolder,
        ErrorCannotDeleteObject,
        ErrorCannotOpenFileAttachment,
        ErrorCannotDeleteTaskOccurrence,
        ErrorCannotSetCalendarPermissionOnNonCalendarFolder,
        ErrorCannotSetNonCalendarPermissionOnCalendarFolder,
        ErrorCannotSetPermissionUnknownEntries,
        ErrorCannotUseFolderIdForItemId,
        ErrorCannotUseItemIdForFolderId,
        ErrorChangeKeyRequired,
        ErrorChangeKeyRequiredForWriteOperations,
        ErrorConnectionFailed,
        ErrorContentConversionFailed,
        ErrorCorruptData,
        ErrorCreateItemAccessDenied,
        ErrorCreateManagedFolderPartialCompletion,
        ErrorCreateSubfolderAccessDenied,
        ErrorCrossMailboxMoveCopy,
        ErrorDataSizeLimitExceeded,
        ErrorDataSourceOperation,
        ErrorDelegateAlreadyExists,
        ErrorDelegateCannotAddOwner,
        ErrorDelegateMissingConfiguration,
        ErrorDelegateNoUser,
        ErrorDelegateValidationFailed,
        ErrorDeleteDistinguishedFolder,
        ErrorDeleteItemsFailed,
        ErrorDistinguishedUserNotSupported,
        ErrorDuplicateInputFolderNames,
        ErrorDuplicateUserIdsSpecified,
        ErrorEmailAddressMismatch,
        ErrorEventNotFound,
        ErrorExpiredSubscription,
        ErrorFolderCorrupt,
        ErrorFolderNotFound,
        ErrorFolderPropertRequestFailed,
        ErrorFolderSave,
        ErrorFolderSaveFailed,
        ErrorFolderSavePropertyError,
        ErrorFolderExists,
        ErrorFreeBusyGenerationFailed,
        ErrorGetServerSecurityDescriptorFailed,
        ErrorImpersonateUserDenied,
        ErrorImpersonationDenied,
        ErrorImpersonationFailed,
        ErrorIncorrectSchemaVersion,
        ErrorIncorrectUpdatePropertyCount,
        ErrorIndividualMailboxLimitReached,
        ErrorInsufficientResources,
        ErrorInternalServerError,
        ErrorInternalServerTransientError,
        ErrorInvalidAccessLevel,
        ErrorInvalidAttachmentId,
        ErrorInvalidAttachmentSubfilter,
        ErrorInvalidAttachmentSubfilterTextFilter,
        ErrorInvalidAuthorizationContext,
        ErrorInvalidChangeKey,
        ErrorInvalidClientSecurityContext,
        ErrorInvalidCompleteDate,
        ErrorInvalidCrossForestCredentials,
        ErrorInvalidDelegatePermission,
        ErrorInvalidDelegateUserId,
        ErrorInvalidExcludesRestriction,
        ErrorInvalidExpressionTypeForSubFilter,
        ErrorInvalidExtendedProperty,
        ErrorInvalidExtendedPropertyValue,
        ErrorInvalidFolderId,
        ErrorInvalidFolderTypeForOperation,
        ErrorInvalidFractionalPagingParameters,
        ErrorInvalidFreeBusyViewType,
        ErrorInvalidId,
        ErrorInvalidIdEmpty,
        ErrorInvalidIdMalformed,
        ErrorInvalidIdMalformedEwsLegacyIdFormat,
        ErrorInvalidIdMonikerTooLong,
        ErrorInvalidIdNotAnItemAttachmentId,
        ErrorInvalidIdReturnedByResolveNames,
        ErrorInvalidIdStoreObjectIdTooLong,
        ErrorInvalidIdTooManyAttachmentLevels,
        ErrorInvalidIdXml,
        ErrorInvalidIndexedPagingParameters,
        ErrorInvalidInternetHeaderChildNodes,
        ErrorInvalidItemForOperationCreateItemAttachment,
        ErrorInvalidItemForOperationCreateItem,
        ErrorInvalidItemForOperationAcceptItem,
        ErrorInvalidItemForOperationDeclineItem,
        ErrorInvalidItemForOperationCancelItem,
        ErrorInvalidItemForOperationExpandDL,
        ErrorInvalidItemForOperationRemoveItem,
        ErrorInvalidItemForOperationSendItem,
        ErrorInvalidItemForOperationTentative,
        ErrorInvalidManagedFolderProperty,
        ErrorInvalidManagedFolderQuota,
        ErrorInvalidManagedFolderSize,
        ErrorInvalidMergedFreeBusyInterval,
        ErrorInvalidNameForNameResolution,
        ErrorInvalidOperation,
        ErrorInvalidNetworkServiceContext,
        ErrorInvalidOofParameter,
        ErrorInvalidPagingMaxRows,
        ErrorInvalidParentFolder,
        ErrorInvalidPercentCompleteValue,
        ErrorInvalidPermissionSettings,
        ErrorInvalidUserInfo,
        ErrorInvalidPropertyAppend,
        ErrorInvalidPropertyDelete,
        ErrorInvalidPropertyForExists,
        ErrorInvalidPropertyForOperation,
        ErrorInvalidPropertyRequest,
        ErrorInvalidPropertySet,
        ErrorInvalidPropertyUpdateSentMessage,
        ErrorInvalidProxySecurityContext,
        ErrorInvalidPullSubscriptionId,
        ErrorInvalidPushSubscriptionUrl,
        ErrorInvalidRecipients,
        ErrorInvalidRecipientSubfilter,
        ErrorInvalidRecipientSubfilterComparison,
        ErrorInvalidRecipientSubfilterOrder,
        ErrorInvalidRecipientSubfilterTextFilter,
        ErrorInvalidReferenceItem,
        ErrorInvalidRequest,
        ErrorInvalidRestriction,
        ErrorInvalidRoutingType,
        ErrorInvalidScheduledOofDuration,
        ErrorInvalidSecurityDescriptor,
        ErrorInvalidSendItemSaveSettings,
        ErrorInvalidSerializedAccessToken,
        ErrorInvalidServerVersion,
        ErrorInvalidSid,
        ErrorInvalidSmtpAddress,
        ErrorInvalidSubfilterType,
        ErrorInvalidSubfilterTypeNotAttendeeType,
        ErrorInvalidSubfilterTypeNotRecipientType,
        ErrorInvalidSubscription,
        ErrorInvalidSubscriptionRequest,
        ErrorInvalidSyncStateData,
        ErrorInvalidTimeInterval,
        ErrorInvalidUserOofSettings,
        ErrorInvalidUserPrincipalName,
        ErrorInvalidUserSid,
        ErrorInvalidUserSidMissingUPN,
        ErrorInvalidValueForProperty,
        ErrorInvalidWatermark,
        ErrorIrresolvableConflict,
        ErrorItemCorrupt,
        ErrorItemNotFound,
        ErrorItemPropertyRequestFailed,
        ErrorItemSave,
        ErrorItemSavePropertyError,
        ErrorLegacyMailboxFreeBusyViewTypeNotMerged,
        ErrorLocalServerObjectNotFound,
        ErrorLogonAsNetworkServiceFailed,
        ErrorMailboxConfiguration,
        ErrorMailboxDataArrayEmpty,
        ErrorMailboxDataArrayTooBig,
        ErrorMailboxLogonFailed,
        ErrorMailboxMoveInProgress,
        ErrorMailboxStoreUnavailable,
        ErrorMailRecipientNotFound,
        ErrorManagedFolderAlreadyExists,
        ErrorManagedFolderNotFound,
        ErrorManagedFoldersRootFailure,
        ErrorMeetingSuggestionGenerationFailed,
        ErrorMessageDispositionRequired,
        ErrorMessageSizeExceeded,
        ErrorMimeContentConversionFailed,
        ErrorMimeContentInvalid,
        ErrorMimeContentInvalidBase64String,
        ErrorMissingArgument,
        ErrorMissingEmailAddress,
        ErrorMissingEmailAddressForManagedFolder,
        ErrorMissingInformationEmailAddress,
        ErrorMissingInformationReferenceItemId,
        ErrorMissingItemForCreateItemAttachment,
        ErrorMissingManagedFolderId,
        ErrorMissingRecipients,
        ErrorMissingUserIdInformation,
        ErrorMoreThanOneAccessModeSpecified,
        ErrorMoveCopyFailed,
        ErrorMoveDistinguishedFolder,
        ErrorNameResolutionMultipleResults,
        ErrorNameResolutionNoMailbox,
        ErrorNameResolutionNoResults,
        ErrorNoApplicableProxyCASServersAvailable,
        ErrorNoCalendar,
        ErrorNoDestinationCASDueToKerberosRequirements,
        ErrorNoDestinationCASDueToSSLRequirements,
        ErrorNoDestinationCASDueToVersionMismatch,
        ErrorNoFolderClassOverride,
        ErrorNoFreeBusyAccess,
        ErrorNonExistentMailbox,
        ErrorNonPrimarySmtpAddress,
        ErrorNoPropertyTagForCustomProperties,
        ErrorNoPublicFolderReplicaAvailable,
        ErrorNoRespondingCASInDestinationSite,
        ErrorNotDelegate,
        ErrorNotEnoughMemory,
        ErrorObjectTypeChanged,
        ErrorOccurrenceCrossingBoundary,
        ErrorOccurrenceTimeSpanTooBig,
        ErrorOperationNotAllowedWithPublicFolderRoot,
        ErrorParentFolderIdRequired,
        ErrorParentFolderNotFound,
        ErrorPasswordChangeRequired,
        ErrorPasswordExpired,
        ErrorPropertyUpdate,
        ErrorPropertyValidationFailure,
        ErrorProxiedSubscriptionCallFailure,
        ErrorProxyCallFailed,
        ErrorProxyGroupSidLimitExceeded,
        ErrorProxyRequestNotAllowed,
        ErrorProxyRequestProcessingFailed,
        ErrorProxyServiceDiscoveryFailed,
        ErrorProxyTokenExpired,
        ErrorPublicFolderRequestProcessingFailed,
        ErrorPublicFolderServerNotFound,
        ErrorQueryFilterTooLong,
        ErrorQuotaExceeded,
        ErrorReadEventsFailed,
        ErrorReadReceiptNotPending,
        ErrorRecurrenceEndDateTooBig,
        ErrorRecurrenceHasNoOccurrence,
        ErrorRemoveDelegatesFailed,
        ErrorRequestAborted,
        ErrorRequestStreamTooBig,
        ErrorRequiredPropertyMissing,
        ErrorResolveNamesInvalidFolderType,
        ErrorResolveNamesOnlyOneContactsFolderAllowed,
        ErrorResponseSchemaValidation,
        ErrorRestrictionTooLong,
        ErrorRestrictionTooComplex,
        ErrorResultSetTooBig,
        ErrorInvalidExchangeImpersonationHeaderData,
        ErrorSavedItemFolderNotFound,
        ErrorSchemaValidation,
        ErrorSearchFolderNotInitialized,
        ErrorSendAsDenied,
        ErrorSendMeetingCancellationsRequired,
        ErrorSendMeetingInvitationsOrCancellationsRequired,
        ErrorSendMeetingInvitationsRequired,
        ErrorSentMeetingRequestUpdate,
        ErrorSentTaskRequestUpdate,
        ErrorServerBusy,
        ErrorServiceDiscoveryFailed,
        ErrorStaleObject,
        ErrorSubscriptionAccessDenied,
        ErrorSubscriptionDelegateAccessNotSupported,
        ErrorSubscriptionNotFound,
        ErrorSyncFolderNotFound,
        ErrorTimeIntervalTooBig,
        ErrorTimeoutExpired,
        ErrorTimeZone,
        ErrorToFolderNotFound,
        ErrorTokenSerializationDenied,
        ErrorUpdatePropertyMismatch,
        ErrorUnableToGetUserOofSettings,
        ErrorUnsupportedSubFilter,
        ErrorUnsupportedCulture,
        ErrorUnsupportedMapiPropertyType,
        ErrorUnsupportedMimeConversion,
        ErrorUnsupportedPathForQuery,
        ErrorUnsupportedPathForSortGroup,
        ErrorUnsupportedPropertyDefinition,
        ErrorUnsupportedQueryFilter,
        ErrorUnsupportedRecurrence,
        ErrorUnsupportedTypeForConversion,
        ErrorUpdateDelegatesFailed,
        ErrorVoiceMailNotImplemented,
        ErrorVirusDetected,
        ErrorVirusMessageDeleted,
        ErrorWebRequestInInvalidState,
        ErrorWin32InteropError,
        ErrorWorkingHoursSaveFailed,
        ErrorWorkingHoursXmlMalformed,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum ResponseClassType {
        Success,
        Warning,
        Error,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum ResponseTypeType {
        Unknown,
        Organizer,
        Tentative,
        Accept,
        Decline,
        NoResponseReceived,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum IdFormatType {
        EwsLegacyId,
        EwsId,
        EntryId,
        HexEntryId,
        StoreId,
        OwaId,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum DistinguishedFolderIdNameType {
        calendar,
        inbox,
        sentitems,
        root,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum UnindexedFieldURIType {
        [System.Xml.Serialization.XmlEnumAttribute("item:ItemClass")]
        itemItemClass,
        [System.Xml.Serialization.XmlEnumAttribute("folder:DisplayName")]
        folderDisplayName,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum DefaultShapeNamesType {
        IdOnly,
        Default,
        AllProperties,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum IndexBasePointType {
        Beginning,
        End,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum MessageDispositionType {
        SaveOnly,
        SendOnly,
        SendAndSaveCopy,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum DisposalType {
        HardDelete,
        SoftDelete,
        MoveToDeletedItems,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum BodyTypeType {
        HTML,
        Text,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum ResolveNamesSearchScopeType {
        ActiveDirectory,
        ActiveDirectoryContacts,
        Contacts,
        ContactsActiveDirectory,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum MeetingAttendeeType {
        Organizer,
        Required,
        Optional,
        Room,
        Resource,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum FreeBusyViewType {
        None,
        MergedOnly,
        FreeBusy,
        FreeBusyMerged,
        Detailed,
        DetailedMerged,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum ExchangeVersionType {
        Exchange2007,
        Exchange2007_SP1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum LegacyFreeBusyType {
        Free,
        Tentative,
        Busy,
        OOF,
        NoData,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum CalendarItemCreateOrDeleteOperationType {
        SendToNone,
        SendOnlyToAll,
        SendToAllAndSaveCopy,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum CalendarItemUpdateOperationType {
        SendToNone,
        SendOnlyToAll,
        SendOnlyToChanged,
        SendToAllAndSaveCopy,
        SendToChangedAndSaveCopy,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum SensitivityChoicesType {
        Normal,
        Personal,
        Private,
        Confidential,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum MailboxTypeType {
        Mailbox,
        PublicDL,
        PrivateDL,
        Contact,
        PublicFolder,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum MonthNamesType {
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum DayOfWeekIndexType {
        First,
        Second,
        Third,
        Fourth,
        Last,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum DayOfWeekType {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Day,
        Weekday,
        WeekendDay,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum DistinguishedPropertySetType {
        Meeting,
        Appointment,
        Common,
        PublicStrings,
        Address,
        InternetHeaders,
        CalendarAssistant,
        UnifiedMessaging,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum MapiPropertyTypeType {
        Binary,
        Boolean,
        Integer,
        String,
        SystemTime,
    }
}
