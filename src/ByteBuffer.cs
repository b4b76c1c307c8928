// A content source over bytes held in memory: the same type the font lookup calls ByteArrayFontSource.
global using ByteBuffer = ByteArrayFontSource;
