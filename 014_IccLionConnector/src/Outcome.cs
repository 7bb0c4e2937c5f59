using System.Xml.Serialization;
using System;


[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.bpo.hp.com/EngineOperations")]
public enum Outcome {
    
    UNDEFINED,
    
    OK,
    
    [System.Xml.Serialization.XmlEnumAttribute("PROFILE-DOESNT-EXIST")]
    PROFILEDOESNTEXIST,
    
    [System.Xml.Serialization.XmlEnumAttribute("MEDIUM-CANNOT-BE-DELETED")]
    MEDIUMCANNOTBEDELETED,
    
    [System.Xml.Serialization.XmlEnumAttribute("MEDIUM-DOESNT-EXIST")]
    MEDIUMDOESNTEXIST,
    
    [System.Xml.Serialization.XmlEnumAttribute("MEDIUM-ALREADY-EXISTS")]
    MEDIUMALREADYEXISTS,
    
    [System.Xml.Serialization.XmlEnumAttribute("NO-ROOM-FOR-MORE-MEDIA")]
    NOROOMFORMOREMEDIA,
    
    [System.Xml.Serialization.XmlEnumAttribute("MEDIUM-NOT-CLONABLE")]
    MEDIUMNOTCLONABLE,
    
    [System.Xml.Serialization.XmlEnumAttribute("PROFILE-CANNOT-BE-DELETED")]
    PROFILECANNOTBEDELETED,
    
    [System.Xml.Serialization.XmlEnumAttribute("ERROR-IN-PARAMS")]
    ERRORINPARAMS,
    
    [System.Xml.Serialization.XmlEnumAttribute("NOT-IMPLEMENTED")]
    NOTIMPLEMENTED,
    
    [System.Xml.Serialization.XmlEnumAttribute("MISSING-MEDIUM-NAME")]
    MISSINGMEDIUMNAME,
    
    [System.Xml.Serialization.XmlEnumAttribute("MEDIUM-CANNOT-BE-RESET")]
    MEDIUMCANNOTBERESET,
    
    [System.Xml.Serialization.XmlEnumAttribute("ALREADY-IN-FACTORY-SETTINGS")]
    ALREADYINFACTORYSETTINGS,
    
    [System.Xml.Serialization.XmlEnumAttribute("NEED-MANUAL-DELETION")]
    NEEDMANUALDELETION,
    
    [System.Xml.Serialization.XmlEnumAttribute("MEDIUM-IDENTIFIER-PROPERTIES-NOT-SET")]
    MEDIUMIDENTIFIERPROPERTIESNOTSET,
}
