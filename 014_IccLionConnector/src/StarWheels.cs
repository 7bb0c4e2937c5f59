using System.Xml.Serialization;
using System;


[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.bpo.hp.com/EngineOperations")]
public enum StarWheels {
    
    LOW,
    
    INTERMEDIATE,
    
    HIGH,
}
