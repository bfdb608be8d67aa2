using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.SpedionMessageService {

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.spedion.de/simpex/0.50")]
    public enum CoDriverChangeEventEnum {
        
        None,
        
        HopOn,
        
        HopOff,
        
        DriverSwap,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.spedion.de/simpex/0.50")]
    public enum ErrorCode {
        
        OtherError,
        
        TemporalFailure,
        
        OkCode,
        
        UnknownVehicle,
        
        TourAlreadyPresent,
        
        TourUnknown,
        
        TourDuplicate,
        
        TourPlaceNotDeletable,
        
        TourNotMovableToOtherVehicle,
        
        TourNotDeletable,
        
        TourPlaceDuplicated,
        
        TourPlaceNotFound,
        
        TourOrderDuplicated,
        
        TourOrderNotFound,
        
        TourPlaceUpdateRejected,
        
        TourPlaceInsertFailure,
        
        TourUpdateRejected,
        
        TournrInvalid,
        
        TourUpdateError,
        
        TourDateInvalid,
        
        TourWithoutPlaces,
        
        TourHasPlaceWithoutOrders,
        
        FeatureNotImplemented,
        
        FeatureIsDeprecated,
        
        AdditionalValueItemKeyInvalid,
        
        DriverUnknown,
        
        DriverInvalidFirstName,
        
        DriverInvalidLastName,
        
        DriverInvalidPinIsNull,
        
        DriverInvalidPinTooShort,
        
        DriverInvalidPinNotPositiveInt,
        
        DriverInvalidCustomerIdNotPositiveInt,
        
        DriveNoPhoneNumber,
        
        MessageIsNull,
        
        MessageFormInvalid,
        
        AttachmentBase64SizeToBig,
        
        AttachmentBase64CountLimitExceeded,
        
        AttachmentUrlbasedWrongUrlSchema,
        
        AttachmentBase64DataMissing,
        
        AttachmentDirectionError,
        
        QueueDoesNotExist,
        
        QueueIsNotUniqueForUser,
    }
}
