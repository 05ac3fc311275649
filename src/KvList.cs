using System.Collections.Generic;

public class KvList<K, V> {
}
