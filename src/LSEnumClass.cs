public class LSEnumClass {}
